// Stand-in for the phone's device services behind Xamarin.Forms: one thread, named sizes, a folder
// for the app's files, and the system's actions written to standard output. What nothing calls is
// not supported.
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    class PlatformServices : IPlatformServices
    {
        /// <summary>
        /// Always false here, unlike the phone, where it is true off the UI thread.
        /// </summary>
        public bool IsInvokeRequired => false;

        public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;

        public string RuntimePlatform => Device.Android;

        // Main-thread calls run at once, on the calling thread.
        public void BeginInvokeOnMainThread(Action action) => action();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public IIsolatedStorageFile GetUserStoreForApplication() => new FolderStore(Path.Combine(Path.GetTempPath(), "xamarin-forms-store"));

        /// <summary>
        /// The phone opens the address in another app; here it is only printed, and the tests look
        /// for this "Open: " line.
        /// </summary>
        public void OpenUriAction(Uri uri) => Console.WriteLine("Open: " + uri);

        /// <summary>
        /// The phone closes the app; here only this line is printed and the process goes on.
        /// </summary>
        public void QuitApplication() => Console.WriteLine("App closed");

        public Ticker CreateTicker() => throw new NotSupportedException();

        public void StartTimer(TimeSpan interval, Func<bool> callback) => throw new NotSupportedException();

        public string GetHash(string input) => throw new NotSupportedException();

        public string GetMD5Hash(string input) => throw new NotSupportedException();

        public Color GetNamedColor(string name) => throw new NotSupportedException();

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotSupportedException();
    }

    class SystemResourcesProvider : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }

    /// <summary>
    /// The app's file store, in one folder of this machine: the image cache's folder.
    /// </summary>
    class FolderStore : IIsolatedStorageFile
    {
        readonly string folder;

        public FolderStore(string folder)
        {
            this.folder = folder;
        }

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Path.Combine(folder, path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Path.Combine(folder, path)));

        public Task<bool> GetFileExistsAsync(string path) => throw new NotSupportedException();

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => throw new NotSupportedException();

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) => throw new NotSupportedException();
    }
}
