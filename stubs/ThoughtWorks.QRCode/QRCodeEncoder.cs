// Stand-in for the ThoughtWorks.QRCode library (QR code encoder), which no package registry serves.
// It keeps the encoder members the program sets and hands the encoding on to the QRCoder package.
using System;
using System.Drawing;
using QRCoder;

namespace ThoughtWorks.QRCode.Codec
{
    public class QRCodeEncoder
    {
        public enum ERROR_CORRECTION
        {
            L,
            M,
            Q,
            H
        }

        public QRCodeEncoder()
        {
            QRCodeScale = 4;
            QRCodeErrorCorrect = ERROR_CORRECTION.M;
        }

        /// <summary>
        /// Pixels per module.
        /// </summary>
        public int QRCodeScale { get; set; }

        /// <summary>
        /// QR version 1-40; 0 picks the smallest version the content fits.
        /// </summary>
        public int QRCodeVersion { get; set; }

        public ERROR_CORRECTION QRCodeErrorCorrect { get; set; }

        /// <summary>
        /// Encodes the content (UTF-8) as a black-on-white image with a four-module quiet zone.
        /// </summary>
        public Bitmap Encode(string content)
        {
            var level = (QRCodeGenerator.ECCLevel)Enum.Parse(typeof(QRCodeGenerator.ECCLevel), QRCodeErrorCorrect.ToString());
            using (var generator = new QRCodeGenerator())
            using (QRCodeData data = generator.CreateQrCode(content ?? string.Empty, level, true, false,
                QRCodeGenerator.EciMode.Default, QRCodeVersion > 0 ? QRCodeVersion : -1))
            {
                var matrix = data.ModuleMatrix;
                int scale = QRCodeScale > 0 ? QRCodeScale : 1;
                var image = new Bitmap(matrix.Count * scale, matrix.Count * scale);
                using (Graphics graphics = Graphics.FromImage(image))
                {
                    graphics.Clear(Color.White);
                    for (int y = 0; y < matrix.Count; y++)
                    {
                        for (int x = 0; x < matrix.Count; x++)
                        {
                            if (matrix[y][x])
                            {
                                graphics.FillRectangle(Brushes.Black, x * scale, y * scale, scale, scale);
                            }
                        }
                    }
                }
                return image;
            }
        }
    }
}
