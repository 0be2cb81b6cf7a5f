/*
 * Saves an uploaded image under a new GUID file name in a virtual directory, shrinking wide images
 * when asked. It reports the saved image's URL, or "error", through result.
 */
using System;
using System.Drawing;
using System.IO;
using System.Web;
using System.Web.Hosting;

namespace MIDENIA.Framework.Web.Mvc
{
    /// <summary>
    /// 上传图片的保存
    /// </summary>
    public static class ImageOptimizer
    {
        /// <summary>
        /// 缩小时的最大宽度（像素）
        /// </summary>
        private const int MaxWidth = 800;

        /// <summary>
        /// 把上传的图片以新文件名保存到虚拟目录，result为图片的地址；不是图片时result为"error"。
        /// reduce为true时宽度超过MaxWidth的图片按比例缩小。
        /// </summary>
        public static void ReduceSizePic(HttpPostedFileBase file, string virtualDir, ref string result, bool reduce)
        {
            Image image;
            try
            {
                // Decoding checks that the upload is an image; if it fails, nothing is saved.
                image = Image.FromStream(file.InputStream);
            }
            catch (Exception)
            {
                result = "error";
                return;
            }
            using (image)
            {
                string directory = HostingEnvironment.MapPath(virtualDir);
                Directory.CreateDirectory(directory);
                string name = Guid.NewGuid().ToString("N") + Path.GetExtension(file.FileName);
                if (reduce && image.Width > MaxWidth)
                {
                    // The height scales with integer division, so 1600 by 1200 becomes 800 by 600.
                    using (var small = new Bitmap(image, MaxWidth, image.Height * MaxWidth / image.Width))
                    {
                        // Saved in the source image's format, while the name keeps the upload's
                        // extension.
                        small.Save(Path.Combine(directory, name), image.RawFormat);
                    }
                }
                else
                {
                    // Decoding read the stream, so it is rewound before the original bytes are
                    // copied.
                    file.InputStream.Position = 0;
                    file.SaveAs(Path.Combine(directory, name));
                }
                // The file name is appended directly, so virtualDir needs a trailing slash.
                result = VirtualPathUtility.ToAbsolute(virtualDir) + name;
            }
        }
    }
}
