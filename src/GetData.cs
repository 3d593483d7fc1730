/*
 * Declares three classes holding only auto-properties and no logic; all three carry a VideoId
 * string, and the count properties differ in type between them.
 */
namespace SelvoZo
{
    public class GetData
    {
        public int ID { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        public string viewcount { get; set; }
        public string likecount { get; set; }
        public string count { get; set; }
        /// <summary>
        /// The other counts in this class are strings, but this one is a long, so it defaults to
        /// zero instead of null.
        /// </summary>
        public long dislikecount { get; set; }
        public string thumbnail { get; set; }
        public string VideoId { get; set; }
        public bool DataFetched { get; set; }
        public int favchannelid { get; set; }
    }
    public class GetVideoId
    {
        public string VideoId { get; set; }
    }
    public class FindVideoID
    {
        public int ID { get; set; }
        public string title { get; set; }
        public string description { get; set; }
        /// <summary>
        /// Here viewcount and likecount are longs, whereas GetData keeps them as strings.
        /// </summary>
        public long viewcount { get; set; }
        public long likecount { get; set; }
        public string VideoId { get; set; }
    }
}
