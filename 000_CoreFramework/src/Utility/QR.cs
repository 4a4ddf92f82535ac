using System.IO;
using QRCoder;

namespace Core.Utility
{
    /// <summary>
    /// QR code pictures.
    /// </summary>
    public static class QR
    {
        /// <summary>
        /// Writes a PNG of the text's QR code to path, pixel pixels a module; makes the folder if it is missing.
        /// </summary>
        public static void GenImage(string text, string path, int pixel)
        {
            using (var generator = new QRCodeGenerator())
            using (var data = generator.CreateQrCode(text, QRCodeGenerator.ECCLevel.Q))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(path)));
                File.WriteAllBytes(path, new PngByteQRCode(data).GetGraphic(pixel));
            }
        }
    }
}
