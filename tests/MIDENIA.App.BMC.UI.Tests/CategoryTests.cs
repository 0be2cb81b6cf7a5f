/*
 * Checks CategoryController's category lookups against a small seeded catalogue. The constructor
 * puts the admin user in the session and inserts a two-level tree (16 above 50), with properties,
 * values and specs for category 50. Each Get call runs one action with GET and returns its text
 * for exact or partial JSON checks.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using MIDENIA.App.BMC.UI.Controllers;
using MIDENIA.App.BMC.UI.ViewModels.Category;
using MIDENIA.Framework.Data;
using MIDENIA.Service.Security.Services;
using Newtonsoft.Json;
using Xunit;

namespace MIDENIA.App.BMC.UI.Tests
{
    public class CategoryTests : Harness
    {
        public CategoryTests()
        {
            Session["User"] = new UserService().Find(u => u.UserCode == "admin");
            // Property 2 hangs under value 11 of property 1 (ParentID 1, ParentVID 11), which is
            // what separates the top-level and full property lists below. Spec 7 allows aliases
            // and spec 8 does not.
            Database.Execute("INSERT INTO V5ESB_Category_Category (ID, ParentID, Name, IsParent) VALUES (16, 0, '女装', 1), (50, 16, '连衣裙', 0);"
                + "INSERT INTO V5ESB_Category_Property (ID, Name, ParentID, ParentVID) VALUES (1, '品牌', 0, 0), (2, '子品牌', 1, 11);"
                + "INSERT INTO V5ESB_Category_CategoryByProperty (CategoryID, PropertyID, IsKeyProp, ChildTemplate) VALUES (50, 1, 1, 't'), (50, 2, 0, NULL);"
                + "INSERT INTO V5ESB_Category_PropertyValue (ID, CategoryID, PropertyID, Name, IsParent, ParentVID) VALUES (11, 50, 1, '某牌', 1, 0), (21, 50, 2, '副线', 0, 11);"
                + "INSERT INTO V5ESB_Category_Spec (ID, Name, IsMulti, IsMust) VALUES (7, '颜色', 1, 0), (8, '尺码', 0, 1);"
                + "INSERT INTO V5ESB_Category_SpecValue (ID, Value) VALUES (71, '黑色'), (81, 'S');"
                + "INSERT INTO V5ESB_Category_CategoryBySpec (CategoryID, SpecID, IsAllowAlias) VALUES (50, 7, 1), (50, 8, 0);"
                + "INSERT INTO V5ESB_Category_CategoryBySpecValue (CategoryID, SpecID, SpecValueID) VALUES (50, 7, 71), (50, 8, 81)");
        }

        private string Get(string action, string query)
        {
            // The query string goes both to Invoke and to the mocked request's QueryString, so
            // actions that read Request.QueryString get the same values. Each call replaces the
            // previous SetupRequest.
            SetupRequest = request => request.SetupGet(r => r.QueryString).Returns(HttpUtility.ParseQueryString(query));
            return Text(Invoke(new CategoryController(), action, query, "GET"));
        }

        [Fact]
        public void TreePropertiesValuesAndSpecsComeFromTheCategoryTables()
        {
            Assert.Contains("\"Name\":\"连衣裙\"", Get("Categories", "categoryID=16"));
            // Single proves that only property 1 (ParentID 0) comes back; property 2 is linked to
            // category 50 too, but it has a parent.
            var top = JsonConvert.DeserializeObject<List<PropertiesViewModel>>(Get("Properties", "categoryID=50")).Single();
            Assert.Equal(new object[] { "品牌", true, "t" }, new object[] { top.PropertyName, top.IsKeyProp, top.ChildTemplate });
            var all = JsonConvert.DeserializeObject<List<PropertiesViewModel>>(Get("GetAllPropertiesByCategory", "categoryID=50"));
            Assert.Equal(11, all.Single(p => p.PropertyName == "子品牌").ParentVID);
            Assert.Equal("[{\"PropertyValueID\":11,\"PropertyID\":1,\"ValueName\":\"某牌\",\"IsParent\":true}]", Get("PropertyValues", "categoryID=50&propertyID=1"));
            Assert.Contains("\"Name\":\"副线\"", Get("SubPropertyValues", "categoryID=50&parentVID=11"));
            Assert.Equal("[\"颜色\",\"尺码\"]", JsonConvert.SerializeObject(JsonConvert.DeserializeObject<List<SpecsViewModel>>(Get("Specs", "categoryID=50")).Select(s => s.SpecName)));
            Assert.Equal("[{\"SpecValueID\":81,\"SpecID\":8,\"SpecValue\":\"S\",\"IsAllowAlias\":false}]", Get("SpecValues", "categoryID=50&specID=8"));
            // Dropping the IsParent field lets the check prove that category 16's object is
            // followed directly by 50's, ancestor first.
            Assert.Contains("\"Name\":\"女装\"},{\"ID\":50", Get("GetCategoryByTBCID", "categoryID=50").Replace(",\"IsParent\":true", ""));
            Assert.Equal(2, JsonConvert.DeserializeObject<List<object>>(Get("GetPropertyByCatoryID", "catoryID=50")).Count);
            // An unknown category gives empty text, not an empty JSON array.
            Assert.Equal("", Get("Properties", "categoryID=99"));
        }
    }
}
