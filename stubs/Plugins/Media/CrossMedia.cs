// Stand-in for the Plugin.Media package (not served here): the camera is the image file named by
// the CALVAVIK_CAMERA_PHOTO environment variable. Without such a file there is no camera.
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
        Full
    }

    public class StoreCameraMediaOptions
    {
        public int CompressionQuality { get; set; } = 100;
        public PhotoSize PhotoSize { get; set; } = PhotoSize.Full;
        public bool? AllowCropping { get; set; }
    }

    public class MediaFile
    {
        public MediaFile(string path)
        {
            Path = path;
        }

        public string Path { get; }

        /// <summary>A fresh stream on every call; the caller disposes it.</summary>
        public Stream GetStream()
        {
            return new FileStream(Path, FileMode.Open, FileAccess.Read, FileShare.Read);
        }
    }

    public interface IMedia
    {
        Task<bool> Initialize();
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }
}

namespace Plugin.Media
{
    public static class CrossMedia
    {
        public static IMedia Current { get; } = new FileCamera();
    }

    internal class FileCamera : IMedia
    {
        private static string PhotoPath
        {
            get
            {
                var path = Environment.GetEnvironmentVariable("CALVAVIK_CAMERA_PHOTO");
                return !string.IsNullOrEmpty(path) && File.Exists(path) ? path : null;
            }
        }

        public Task<bool> Initialize() => Task.FromResult(true);

        public bool IsCameraAvailable => PhotoPath != null;

        public bool IsTakePhotoSupported => PhotoPath != null;

        /// <summary>The options are ignored; the file is returned as it is. Null when there is no camera.</summary>
        public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
        {
            var path = PhotoPath;
            return Task.FromResult(path == null ? null : new MediaFile(path));
        }
    }
}
