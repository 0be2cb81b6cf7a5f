/*
 * Shrinks an image file into a width and height box, keeping its aspect ratio and format, and
 * reports any failure through a bool and a message.
 */
using System;
using System.Drawing;

namespace V5ESB.Utilities
{
    public class ThumbnailImage
    {
        /// <summary>
        /// 把图片等比缩小到宽高之内（小图不放大）存为destFile，格式同原图；失败时返回false，error为原因
        /// </summary>
        public bool MakeThumbnail(string srcFile, string destFile, int width, int height, ref string error)
        {
            try
            {
                using (Image source = Image.FromFile(srcFile))
                {
                    // E.g. 800 by 600 into 200 by 200 gives scale min(0.25, 0.333) = 0.25; a 100
                    // by 50 image stays at scale 1.
                    double scale = Math.Min(1.0, Math.Min((double)width / source.Width, (double)height / source.Height));
                    // Truncation can round a side down to 0, so Max keeps it at least one pixel,
                    // e.g. 800 by 600 becomes 200 by 150.
                    using (var thumbnail = new Bitmap(source, Math.Max(1, (int)(source.Width * scale)), Math.Max(1, (int)(source.Height * scale))))
                    {
                        thumbnail.Save(destFile, source.RawFormat);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                // Any failure, such as a missing file or an unreadable image, returns false and
                // leaves its message in error.
                error = ex.Message;
                return false;
            }
        }
    }
}
