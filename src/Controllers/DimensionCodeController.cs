/*
 * Produces QR code images and a print page for products of the shop identified by the request's
 * appCode. DrpShop looks that shop up on first use and caches it for the controller instance. The
 * print page requires the shop code "C001", gathers each selected product's name, default image
 * and spec results, and passes the shop's Path to the view as the site URL. The two image actions
 * encode a URL with QRCodeEncoder and return it as GIF bytes; when no link is supplied, they build
 * it from the Path of the "C001" shop.
 */
#pragma warning disable 1591

namespace MIDENIA.App.BMC.UI.Controllers
{
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Linq;
	using System.Web;
	using System.Web.Mvc;
	using System.Web.UI;
	using Newtonsoft.Json;
	using ThoughtWorks.QRCode.Codec;
	using MIDENIA.App.BMC.UI;
	using MIDENIA.App.BMC.UI.Infrastructure;
	using MIDENIA.App.BMC.UI.ViewModels;
    using MIDENIA.App.BMC.UI.ViewModels.WeiXin;
    using MIDENIA.MetaData.Market.Model;
    using MIDENIA.Service.Market.Services;
    using MIDENIA.Service.Product.Services;

    public class DimensionCodeController : AuthorizedController
    {
        /// <summary>
        /// Cached shop for the request's appCode; filled on the first read of DrpShop.
        /// </summary>
        private Opened _DrpShop;
        public Opened DrpShop
        {
            get
            {
                // If the lookup finds nothing, a debug line is logged and null is returned, so the
                // next read queries the service again.
                if (_DrpShop == null)
                {
                    var appCode = Request["appCode"];
                    OpenedService openedService = new OpenedService();
                    _DrpShop = openedService.GetOpenedByCode(appCode);
                    if (_DrpShop == null)
                    {
                        Logger.Debug("-------------->/DimensionCode/。。。 没有配置基础信息");
                    }
                    return _DrpShop;
                }
                else
                {
                    return _DrpShop;
                }
            }
        }

        public ActionResult DimensionCodesPrintPage()
        {
            // Printing is limited to the shop with code "C001"; any other shop throws.
            var shopCode = DrpShop.Code;
            if (shopCode != "C001")
            {
                throw new Exception("------------->/DimensionCode/DimensionCodesPrintPage 非微商城打印二维码");
            }
            // productIDs arrives as a JSON array such as "[12,15]" and selects the products
            // through Contains.
            var productIDs = JsonConvert.DeserializeObject<List<int>>(Request["productIDs"]);
            IProductService productService = new ProductService();
            var products = productService.Filter(x => productIDs.Contains(x.ID));
            List<ProductInfo> productInfos = new List<ProductInfo>();

            List<MIDENIA.MetaData.Product.Messaging.SpecResult> specResults = new List<MIDENIA.MetaData.Product.Messaging.SpecResult>();
            foreach (var item in products)
            {
                ProductInfo productInfo = new ProductInfo();
                productInfo.ImgUrl = item.DefaultImageData;
                productInfo.ProductID = item.ID;
                productInfo.ProductName = item.Name;
                productInfos.Add(productInfo);
                // The spec results of all products are appended to one flat list.
                specResults.AddRange(productService.GetSpecByProductID(item.ID));
            }
            ViewData["productInfos"] = productInfos;
            ViewData["specResults"] = specResults;
            ViewData["siteUrl"] = DrpShop.Path;
            ViewData["imgUrl"] = "../../Images/plate-head.png";
            return View();
        }

        public ActionResult GetDimensionCodes()
        {
            var productDetailID = Convert.ToInt32( Request["productDetailID"]);
            OpenedService openedService = new OpenedService();
            var opened = openedService.GetOpenedByCode("C001");
            var linkUrl = opened.Path;
            ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            // Scale 4 sets the pixel size of each module, and M selects the medium
            // error-correction level.
            qrCodeEncoder.QRCodeScale = 4;
            qrCodeEncoder.QRCodeVersion = 0;
            qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;//  设置二维码容错率
            var buyNumber = 1;
            // Example: with shop Path P and productDetailID 25, the encoded text is P followed by
            // cart.aspx?act=fastbuy&TureProductId=25&BuyNumber=1&Type=1, a fast-buy link for one
            // unit.
            string fastBuyUrl = linkUrl + "cart.aspx?act=fastbuy&TureProductId=" + productDetailID + "&BuyNumber=" + buyNumber + "&Type=1";
            System.Drawing.Bitmap image = qrCodeEncoder.Encode(fastBuyUrl);
            MemoryStream ms = new MemoryStream();//内存流，存储二进制序列
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);//将图片转化成二进制数据
            // The bitmap is released once its GIF bytes are in the memory stream; the bytes are
            // then read with ToArray.
            image.Dispose();
            Response.ClearContent();  //输出之前一定要清除原有内容
            Response.ContentType = "image/Gif";   //定义输出类型为GIF图片格式
            return File(ms.ToArray(), "image/Gif");
        }
        /// <summary>
        ///  通过URL 链接 生成二维码
        /// </summary>
        /// <returns></returns>
        public ActionResult GetDimensionCodesByUrl()
        {
            var linkUrl = Request["linkurl"];
            // Only a missing parameter falls back to the Path of the "C001" shop; an empty string
            // goes to the encoder unchanged.
            if (linkUrl == null)
            {
                OpenedService openedService = new OpenedService();
                var opened = openedService.GetOpenedByCode("C001");

                linkUrl = opened.Path;
            }
            ThoughtWorks.QRCode.Codec.QRCodeEncoder qrCodeEncoder = new ThoughtWorks.QRCode.Codec.QRCodeEncoder();
            qrCodeEncoder.QRCodeScale = 4;
            qrCodeEncoder.QRCodeVersion = 0;
            qrCodeEncoder.QRCodeErrorCorrect = ThoughtWorks.QRCode.Codec.QRCodeEncoder.ERROR_CORRECTION.M;//  设置二维码容错率
            System.Drawing.Bitmap image = qrCodeEncoder.Encode(linkUrl);
            MemoryStream ms = new MemoryStream();//内存流，存储二进制序列
            image.Save(ms, System.Drawing.Imaging.ImageFormat.Gif);//将图片转化成二进制数据
            image.Dispose();
            Response.ClearContent();  //输出之前一定要清除原有内容
            Response.ContentType = "image/Gif";   //定义输出类型为GIF图片格式
            return File(ms.ToArray(), "image/Gif");
        }
        
    }
}

#pragma warning restore 1591
