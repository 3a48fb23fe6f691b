// Stand-in for Plugin.Media (the camera and the photo gallery of a device, not served here). The
// photo is a file that Answer names: the host's input by default, a test's own answers otherwise;
// an empty answer is a cancel and gives null.
using System;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize
    {
        Small,
        Medium,
        Large,
        Full,
        Custom,
        MaxWidthHeight
    }

    public class StoreCameraMediaOptions
    {
        /// <summary>Sub-folder of the app's Pictures folder the photo is stored in.</summary>
        public string Directory { get; set; }
        /// <summary>File name of the stored photo; IMG_yyyyMMdd_HHmmss.jpg when not set.</summary>
        public string Name { get; set; }
        public bool SaveToAlbum { get; set; }
        public int CompressionQuality { get; set; } = 100;
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class PickMediaOptions
    {
        public int CompressionQuality { get; set; } = 100;
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
    }

    public class MediaFile : IDisposable
    {
        private readonly Func<Stream> _streamGetter;

        public MediaFile(string path, Func<Stream> streamGetter, string albumPath = null)
        {
            Path = path;
            AlbumPath = albumPath;
            _streamGetter = streamGetter;
        }

        public string Path { get; }
        public string AlbumPath { get; }

        /// <summary>A new stream over the file each call; the caller disposes it.</summary>
        public Stream GetStream() => _streamGetter();

        public void Dispose() { }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        bool IsPickPhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
        Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        /// <summary>A MediaImplementation unless replaced.</summary>
        public static IMedia Current { get; set; } = new MediaImplementation();
    }

    /// <summary>
    /// TakePhotoAsync copies the named file into the app's Pictures folder
    /// (MyDocuments/Pictures/Directory/Name, numbered when the name is taken) as a camera would
    /// store it; PickPhotoAsync hands back the named file where it is. A name that is not an
    /// existing file is reported and gives null.
    /// </summary>
    public class MediaImplementation : IMedia
    {
        /// <summary>Question in, file path out; by default prints the question and reads a line of Console.In.</summary>
        public Func<string, string> Answer { get; set; } = question =>
        {
            Console.WriteLine(question);
            return Console.In.ReadLine();
        };

        public Task<bool> Initialize() => Task.FromResult(true);
        public bool IsCameraAvailable => true;
        public bool IsTakePhotoSupported => true;
        public bool IsPickPhotoSupported => true;

        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var source = AskFile("[camera] take a photo: path of an image file (empty = cancel)");
            if (source == null)
                return Task.FromResult<MediaFile>(null);

            var folder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments), "Pictures", options?.Directory ?? "");
            Directory.CreateDirectory(folder);
            var name = string.IsNullOrEmpty(options?.Name) ? $"IMG_{DateTime.Now:yyyyMMdd_HHmmss}{Path.GetExtension(source)}" : options.Name;
            var target = Path.Combine(folder, name);
            for (var n = 1; File.Exists(target); n++)
                target = Path.Combine(folder, $"{Path.GetFileNameWithoutExtension(name)}_{n}{Path.GetExtension(name)}");
            File.Copy(source, target);
            return Task.FromResult(new MediaFile(target, () => File.OpenRead(target)));
        }

        public Task<MediaFile> PickPhotoAsync(PickMediaOptions options = null)
        {
            var source = AskFile("[gallery] pick a photo: path of an image file (empty = cancel)");
            return Task.FromResult(source == null ? null : new MediaFile(source, () => File.OpenRead(source)));
        }

        private string AskFile(string question)
        {
            var path = Answer(question)?.Trim();
            if (string.IsNullOrEmpty(path))
                return null;
            if (File.Exists(path))
                return Path.GetFullPath(path);
            Console.WriteLine($"  (no such file: {path})");
            return null;
        }
    }
}
