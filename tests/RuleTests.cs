/*
 * Tests two start-up rules: the schema upgrade runs only at database version 0, and the store
 * check shows no popup unless the listed version is higher.
 */
using Xunit;

namespace SelvoZo.Tests
{
    /// <summary>
    /// The rules that the start rests on.
    /// </summary>
    public class RuleTests : AppTest
    {
        [Fact]
        public void UpgradeRunsOnlyAtVersionZero()
        {
            Start();
            Global.SQLiteConnection.Execute("DROP TABLE Applike");
            // Setting the version back to 0 makes the next start rebuild Applike, leaving version
            // 1 and one like.
            Global.SQLiteConnection.Execute("PRAGMA user_version = 0");
            Start();
            Assert.Equal(1, Global.GetDatabaseVersion());
            Assert.Equal(1, Models.ApplikeModel.Get().LikeCount);

            // At version 1 the upgrade is skipped, so the missing table makes constructing App
            // throw.
            Global.SQLiteConnection.Execute("DROP TABLE Applike");
            Assert.Throws<SQLite.SQLiteException>(() => new App());
        }

        [Theory]
        [InlineData("<div>Current Version</div><span>1.0</span>")]
        [InlineData("<div>Current Version</div><span>Varies with device</span>")]
        [InlineData(null)]
        public void StoreCheckShowsNothingUnlessTheListedVersionIsHigher(string listing)
        {
            // A null listing serves no store page, and the test then expects zero store reads.
            if (listing != null)
            {
                ServeStore(listing);
            }

            App app = Start();

            Assert.Null(TopPopup);
            Assert.IsType<Views.HomePage>(Shown(app));
            Assert.Equal(listing == null ? 0 : 1, StoreReads);
        }
    }
}
