/*
 * Contract that re-encodes image bytes at a quality percentage and returns them.
 */
namespace BriviRix.Services
{
    public interface IImageCompressionService
    {
        byte[] CompressImage(byte[] imageData, string destinationPath, int compressionPercentage);
    }
}
