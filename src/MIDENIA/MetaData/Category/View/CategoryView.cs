/*
 * A bundle of lists that together describe one category's metadata. The link lists (the
 * CategoryBy... types) say which properties and specs the category uses, and the plain lists carry
 * the definitions and values they refer to. No list is initialized, so each one is null until it
 * is assigned.
 */
using System.Collections.Generic;
using MIDENIA.MetaData.Category.Model;

namespace MIDENIA.MetaData.Category.View
{
    /// <summary>
    /// 类目及其属性、属性值、销售规格和规格值
    /// </summary>
    public class CategoryView
    {
        public List<CategoryByProperty> CategoryByProperties { get; set; }

        public List<Property> Properties { get; set; }

        public List<PropertyValue> PropertyValues { get; set; }

        /// <summary>
        /// 某个属性值下的子属性值
        /// </summary>
        public List<PropertyValue> SubPropertyValues { get; set; }

        public List<CategoryBySpec> CategoryBySpecs { get; set; }

        public List<CategoryBySpecValue> CategoryBySpecValues { get; set; }

        public List<Spec> Specs { get; set; }

        public List<SpecValue> SpecValues { get; set; }
    }
}
