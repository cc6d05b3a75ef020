/*
 * Re-encodes image bytes as JPEG at a chosen quality and returns the new bytes in memory; nothing
 * is written to disk.
 */
using Android.Graphics;
using BriviRix.Services;
using System.IO;

namespace BriviRix.Droid.Helpers
{
    public class ImageCompression : IImageCompressionService
    {
        public ImageCompression()
        {
        }

        /// <summary>
        /// destinationPath is not used; compressionPercentage is passed straight on as JPEG
        /// quality, from 0 for smallest output to 100 for best quality.
        /// </summary>
        public byte[] CompressImage(byte[] imageData, string destinationPath, int compressionPercentage)
        {
            return GetResizedImage(imageData, compressionPercentage);
        }

        public byte[] GetResizedImage(byte[] imageData, int compressionPercentage)
        {
            // DecodeByteArray returns null for bytes it cannot decode, in which case the following
            // Compress call throws instead of returning data.
            using (Bitmap bitmap = BitmapFactory.DecodeByteArray(imageData, 0, imageData.Length))
            using (MemoryStream stream = new MemoryStream())
            {
                bitmap.Compress(Bitmap.CompressFormat.Jpeg, compressionPercentage, stream);
                return stream.ToArray();
            }
        }
    }
}
