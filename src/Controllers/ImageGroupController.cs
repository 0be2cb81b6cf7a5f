/*
 * Manages home-page image groups: it lists the system groups of type "P" for a requested channel,
 * loads and saves the images of the top-level group for channel "C001", and accepts image uploads.
 * Editing takes two requests. The GET action hands the group ID to the view through ViewData, and
 * the POST action reads it back from the request along with the image list, which the image-group
 * service stores under the current user's code. Uploads are saved on their own and only return a
 * generated file name to the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Web.Mvc;
using MIDENIA.MetaData.DRP.Model;
using MIDENIA.Service.DRP.Data;
using MIDENIA.Service.DRP.Services;
using MIDENIA.Service.DRP.Services.Interfaces;
using MIDENIA.Service.Product.Services;
using MIDENIA.Service.Product.Services.Interfaces;
using log4net;
using MIDENIA.App.BMC.UI.Infrastructure;
using MIDENIA.MetaData.Security.Model;
using MIDENIA.Service.Security.Services;
using System.IO;
using MIDENIA.MetaData.Product.Model;
using Newtonsoft.Json;
using ThoughtWorks.QRCode.Codec;



namespace MIDENIA.App.BMC.UI.Controllers
{
    public class ImageGroupController : AuthorizedController
    {
        // GET: /ImageGroup/

        public ActionResult Index()
        {
            return View();
        }

        /// <summary>
        /// 显示图片组列表
        /// </summary>
        /// <returns></returns>
        public ActionResult ImageGroupList()
        {
            var channelCode = Request["appCode"];//C002-商城，C003-微商城，以这种方式来调用其他渠道的首页配置图片
            ISysGroupService sysGroupService = new SysGroupService();
            List<SysGroup> sysGroups = sysGroupService.Filter(x => x.Type=="P"&&x.ChannelCode==channelCode).ToList();
            ViewData["SysGroups"] = sysGroups;
            return View();
        }


        /// <summary>
        /// 编辑某个图片组
        /// 以首页轮播为例
        /// </summary>
        /// <returns></returns>
        public ActionResult ImageGroupEdit()
        {
            var channelCode = "C001";
            ISysGroupService sysGroupService = new SysGroupService();
            // ParentID 0 picks the top-level group of the channel; if no such row exists, the
            // action answers with the plain text "error" instead of a view.
            var sysGroup = sysGroupService.Find(x => x.ChannelCode == channelCode && x.Type == "P"&&x.ParentID==0);
            if (sysGroup==null)
            {
                Logger.Debug("---->>>>首页轮播设置没有基础数据");
                return Content("error");
            }
            IImageGroupService imageGroupService = new ImageGroupService();
            //从数据库中取出现有的图片配置
            List<ImageGroup> imageGroups = imageGroupService.Filter(x => x.SysGroupID == sysGroup.ID);
            ViewData["imageGroups"] = imageGroups;
            // The view has to post this ID back as the SysGroupID field, because the POST overload
            // reads it from the request rather than from the route.
            ViewData["SysGroupID"] = sysGroup.ID;
            return View();
        }


        [HttpPost]
        public ActionResult ImageGroupEdit(FormCollection collection)
        {
            //发送的数据
            //<values>
            //    <entity action="A" sort="1" linkUrl="http://www.taobao.com/1.jpg">/DropshippingProject/ImageP/bf6.jpg</entity>
            //    <entity action="A" sort="2" linkUrl="http://www.taobao.com/2.jpg">/DropshippingProject/ImageP/86dUo2y5s.jpg</entity>
            //    <entity action="A" sort="3" linkUrl="http://www.taobao.com/3.jpg">/DropshippingProject/ImageP/notebook_f.jpg</entity>
            //</values>
            var sendDatas = Request["sendDatas"];
            // A missing SysGroupID field makes ToString throw, and a non-numeric one makes
            // Convert.ToInt32 throw, so the page must always send a number here.
            int sysGroupID = Convert.ToInt32(Request["SysGroupID"].ToString());//前端页面传输过来的系统分组ID
            string currentUser = GetCurrentUser().UserCode;
            IImageGroupService imageGroupService = new ImageGroupService();
            // The raw XML string is passed on unparsed. A positive count from the service is
            // reported as "ok", and zero or a negative value as "error".
            int result = imageGroupService.AddFirstPageRollImages(sendDatas, currentUser, sysGroupID);
            if (result > 0)
            {
                return Content("ok");
            }
            return Content("error");
        }


        /// <summary>
        /// 上传图片
        /// </summary>
        /// <returns></returns>
        [HttpPost]
        public ActionResult UploadImage()
        {
            // 102400 bytes is 100 × 1024, so a file of exactly 102400 bytes passes and one of
            // 102401 is rejected; the size check runs before the type check.
            int maxSize = 102400;//单图大小不能大于100KB
            // Only the first posted file is handled; a request with no file makes this indexer
            // throw before any check runs.
            var file = Request.Files[0];
            int filesize = file.ContentLength;
            if (filesize > maxSize)
            {
                return Content("图片大小不能超过100KB");
            }

            var basePath = "~/UploadFile/ImageGroup/";
            string uploadResult = "";
            //图片名称
            String fileName = file.FileName;
            //扩展名
            String extension = Path.GetExtension(fileName).ToLower();
            //格式验证
            if (extension != ".png" && extension != ".gif" && extension != ".jpg" && extension != ".jpeg")
            {
                // Because the extension was lowercased, "photo.JPG" passes the check; any other
                // extension, or a name with none, gets this message.
                uploadResult = "图片类型只能为gif,png,jpg,jpeg";
                return Content(uploadResult);
            }
            string fileTimeName = "";
            Random random = new Random();
            // The name is a 14-digit "yyyyMMddHHmmss" stamp (24-hour clock), then a six-digit random
            // number (100000–999999), then the extension.
            fileTimeName = DateTime.Now.ToString("yyyyMMddHHmmss") +
                 + random.Next(100000, 999999) + extension;

            try
            {
                //生成URL和虚拟路径
                String filePath = Server.MapPath(basePath);

                // The folder is created on first use so that SaveAs does not fail on a missing
                // directory.
                if (!Directory.Exists(filePath))
                {
                    Directory.CreateDirectory(Server.MapPath(basePath));
                }

                String savePath = Server.MapPath(basePath) + fileTimeName;

                file.SaveAs(savePath);
                // On success the response body is only the generated file name, not its path. On
                // failure it is the exception message, so callers tell the two apart by content.
                uploadResult = fileTimeName;


                return Content(uploadResult);
            }
            catch (Exception ex)
            {
                uploadResult = ex.Message;
                return Content(uploadResult);
            }
        }
    }
}
