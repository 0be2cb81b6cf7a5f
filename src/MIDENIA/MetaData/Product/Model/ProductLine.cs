namespace MIDENIA.MetaData.Product.Model
{
    /// <summary>
    /// 产品线
    /// </summary>
    public class ProductLine
    {
        public int ID { get; set; }

        public string Name { get; set; }
    }
}
