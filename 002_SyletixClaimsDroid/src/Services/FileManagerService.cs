using Android.App;
using Android.OS;
using Syletix.Claims.Core.Infrastructure.Services.Implementation;
using Syletix.Claims.Core.Infrastructure.Services.Interfaces;
using Syletix.Claims.Core.FwkMobile.Support;
using MvvmCross;
using System;
using System.IO;
using System.Threading.Tasks;
using Java.IO;

namespace Syletix.Claims.Droid.Services
{
    public class FileManagerService : BaseFileManagerService
    {
        /// <summary>
        /// Files go into app-specific external storage under DCIM, in one subfolder per media kind.
        /// A file with the same name is overwritten.
        /// </summary>
        protected async override Task<string> WriteForSpecificPlatform(string fileName, byte[] data)
        {
            var external = Application.Context.GetExternalFilesDir(Android.OS.Environment.DirectoryDcim);
            var syletixClaimsDirectory = new Java.IO.File(external, "syletix claims");
            // The extension picks the folder, so a name without an extension goes by whatever MIME
            // type GetMimeType returns.
            var mime = MimeTypeMap.GetMimeType(Path.GetExtension(fileName));

            // Mkdir creates only one level and returns false if the folder exists, so the parent
            // is created before each subfolder.
            syletixClaimsDirectory.Mkdir();
            Java.IO.File newFile;

            if (mime.Contains("image"))
            {
                var syletixImagesDirectory = new Java.IO.File(syletixClaimsDirectory, "syletix Images");
                syletixImagesDirectory.Mkdir();

                newFile = new Java.IO.File(syletixImagesDirectory, fileName);
            }
            else if(mime.Contains("video"))
            {
                var syletixVideosDirectory = new Java.IO.File(syletixClaimsDirectory, "syletix Videos");
                syletixVideosDirectory.Mkdir();

                newFile = new Java.IO.File(syletixVideosDirectory, fileName);
            }
            else if (mime.Contains("audio"))
            {
                var syletixAudiosDirectory = new Java.IO.File(syletixClaimsDirectory, "syletix Audios");
                syletixAudiosDirectory.Mkdir();

                newFile = new Java.IO.File(syletixAudiosDirectory, fileName);
            }
            else if(mime.Contains("pdf") || mime.Contains("msword") || mime.Contains("vnd.ms-powerpoint") || mime.Contains("vnd.ms-excel"))
            {
                var syletixDocumentsDirectory = new Java.IO.File(syletixClaimsDirectory, "syletix Documents");
                syletixDocumentsDirectory.Mkdir();

                newFile = new Java.IO.File(syletixDocumentsDirectory, fileName);
            }
            else
            {
                var syletixOtherDirectory = new Java.IO.File(syletixClaimsDirectory, "syletix Other");
                syletixOtherDirectory.Mkdir();

                newFile = new Java.IO.File(syletixOtherDirectory, fileName);
            }
            using (var stream = new FileOutputStream(newFile))
            {
                await stream.WriteAsync(data);
            }
            return newFile.AbsolutePath;
        }

        protected async override Task<byte[]> ReadForSpecificPlatform(string filePath)
        {
            var file = new Java.IO.File(filePath);
            // The buffer is sized from Length(), which is 0 for a missing file, so a missing path
            // reaches the catch with an empty array.
            var data = new byte[file.Length()];
            try
            {
                // A single ReadAsync is assumed to fill the buffer. A short read would leave
                // trailing zero bytes.
                using (var stream = new FileInputStream(file))
                    await stream.ReadAsync(data);

                return data;
            }
            catch (Java.IO.FileNotFoundException)
            {
                // Turns the Java exception into the .NET one so shared code can catch a
                // platform-neutral type.
                throw new System.IO.FileNotFoundException();
            }
        }
    }
}
