/*
 * Saves print templates and their element layouts. The inherited repository holds elements and its
 * own repository holds templates. Each edit saves the template row first, then SaveElements
 * replaces that template's elements in a second save.
 */
using System.Collections.Generic;
using System.Globalization;
using MIDENIA.Framework.Data;
using MIDENIA.Framework.Services;
using MIDENIA.MetaData.Delivery.Model;
using MIDENIA.Service.Delivery.Services.Interfaces;

namespace MIDENIA.Service.Delivery.Services
{
    public class TemplateElementService : Service<TemplateElement>, ITemplateElementService
    {
        private readonly Repository<Template> _templateRepository = new Repository<Template>();

        public void EditSysTemplate(int templateID, Dictionary<int, string> elements, string userCode)
        {
            // Find returns null for an unknown template ID, and this line then throws before any
            // element is changed.
            _templateRepository.Find(t => t.ID == templateID).ModifiedBy = userCode;
            _templateRepository.SaveChanges();
            SaveElements(templateID, elements);
        }

        public void EditSelefTemplate(string name, int expressID, decimal width, decimal length, string expressName, int templateID, string picUrl, Dictionary<int, string> elements, string userCode)
        {
            Template template = _templateRepository.Find(t => t.ID == templateID);
            template.TemplateName = name;
            template.ExpressID = expressID;
            template.ExpressName = expressName;
            template.ImageUrl = picUrl;
            // Width 100 and length 180 store Length 100 and Width 180.
            template.Length = width;
            template.Width = length;
            template.ModifiedBy = userCode;
            _templateRepository.SaveChanges();
            SaveElements(templateID, elements);
        }

        public int AddSelefTemplate(string name, int expressID, decimal height, decimal width, string expressName, string imgUrl, Dictionary<int, string> elements, string userCode)
        {
            // New templates get TemplateType "C"; height goes to Width and width to Length.
            var template = new Template
            {
                TemplateName = name,
                TemplateType = "C",
                ExpressID = expressID,
                ExpressName = expressName,
                ImageUrl = imgUrl,
                Length = width,
                Width = height,
                CreatedBy = userCode,
                ModifiedBy = userCode
            };
            _templateRepository.Add(template);
            // template.ID is read only after the first save, and the result adds the two
            // SaveChanges results.
            return _templateRepository.SaveChanges() + SaveElements(template.ID, elements);
        }

        public int RemoveTemplateElements(List<int> templateIDs)
        {
            // Templates and their elements are removed through two repositories and saved in that
            // order.
            _templateRepository.Remove(t => templateIDs.Contains(t.ID));
            Repository.Remove(e => templateIDs.Contains(e.TemplateID));
            return _templateRepository.SaveChanges() + Repository.SaveChanges();
        }

        private int SaveElements(int templateID, Dictionary<int, string> elements)
        {
            // All existing elements of the template are removed before the new ones are added, so
            // elements missing from the dictionary disappear and an empty dictionary clears the
            // layout.
            Repository.Remove(e => e.TemplateID == templateID);
            foreach (var element in elements)
            {
                // Each value must be "x:y": "12.5:40" gives OffSetX 12.5 and OffSetY 40, while a
                // value without a colon throws IndexOutOfRangeException.
                string[] offset = element.Value.Split(':');
                Repository.Add(new TemplateElement
                {
                    TemplateID = templateID,
                    ElementID = element.Key,
                    OffSetX = decimal.Parse(offset[0], CultureInfo.InvariantCulture),
                    OffSetY = decimal.Parse(offset[1], CultureInfo.InvariantCulture)
                });
            }
            return Repository.SaveChanges();
        }
    }
}
