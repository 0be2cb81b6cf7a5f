using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using MIDENIA.MetaData.Delivery.View;
using MIDENIA.App.BMC.UI.ViewModels.Product;
using MIDENIA.Portal.Taobao.Services;
using MIDENIA.MetaData.Area.Model;

namespace MIDENIA.App.BMC.UI.Mapping.Product
{
    public class DeliveryFeeTemplate
    {

        public static List<DeliveryFeeTemplateModel> ConvertToDeliveryFeeTemplateModel(DeliveryTemplateView view)
        {
            List<DeliveryFeeTemplateModel> lst = new List<DeliveryFeeTemplateModel>();
            AreaService areaService = new AreaService();
            foreach (var template in view.DeliveryFees)
            {
                DeliveryFeeTemplateModel df = new DeliveryFeeTemplateModel();
                df.AddFee = template.AddFee;
                df.AddStandard = template.AddStandard;
                df.Destination = template.Destination;
                df.ID = template.ID;
                df.ServiceType = template.ServiceType;
                df.StartFee = template.StartFee;
                df.StartStandard = template.StartStandard;
                df.TemplateID = template.DeliveryTemplateID;

                string[] arr = template.Destination.Split(',');
                var des = new StringBuilder();
                for (int i = 0; i < arr.Length; i++)
                {
                    long areaID = long.Parse(arr[i]);
                    Area areaModel = areaService.GetArea(areaID);
                    des.Append(areaModel.Name + "、");

                }
                df.DestinationName = des.ToString().TrimEnd('、');


                lst.Add(df);

            }
            return lst;
        }


    }
}
