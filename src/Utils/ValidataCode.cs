/*
 * Makes a login check code of random characters and draws it as a JPEG image over random noise
 * lines. Both steps draw from one shared Random under a lock.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;

namespace MIDENIA.App.BMC.UI.Utils
{
    /// <summary>
    /// 登录验证码
    /// </summary>
    public class ValidataCode
    {
        private const string Chars = "23456789ABCDEFGHJKLMNPQRSTUVWXYZ";
        /// <summary>
        /// System.Random is not thread-safe, so every use of this shared instance locks on it.
        /// </summary>
        private static readonly Random Random = new Random();

        /// <summary>
        /// 生成指定长度的随机验证码
        /// </summary>
        public string CreateValidateCode(int length)
        {
            // A length of 0 gives an empty string; a negative length throws on the array creation.
            var code = new char[length];
            lock (Random)
            {
                for (int i = 0; i < length; i++)
                {
                    code[i] = Chars[Random.Next(Chars.Length)];
                }
            }
            return new string(code);
        }

        /// <summary>
        /// 把验证码画成JPEG图片
        /// </summary>
        public byte[] CreateValidateGraphic(string code)
        {
            // The width gives each character 14 pixels plus 12 of margin, e.g. a 4-character code
            // makes a 68 by 24 image; every object is disposed on exit.
            using (var image = new Bitmap(code.Length * 14 + 12, 24))
            using (var g = Graphics.FromImage(image))
            using (var font = new Font(FontFamily.GenericSansSerif, 12, FontStyle.Bold))
            using (var stream = new MemoryStream())
            {
                g.Clear(Color.White);
                lock (Random)
                {
                    // Twelve silver lines are drawn before the text, so they lie beneath it.
                    for (int i = 0; i < 12; i++)
                    {
                        g.DrawLine(Pens.Silver, Random.Next(image.Width), Random.Next(image.Height), Random.Next(image.Width), Random.Next(image.Height));
                    }
                }
                g.DrawString(code, font, Brushes.DarkBlue, 4, 2);
                // JPEG bytes are taken from the stream once the image is saved into it.
                image.Save(stream, ImageFormat.Jpeg);
                return stream.ToArray();
            }
        }
    }
}
