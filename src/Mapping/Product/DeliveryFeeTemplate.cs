/*
 * Turns a delivery template's fee rows into view models. It copies the fee fields and turns the
 * comma-separated Destination area IDs into a list of area names looked up through AreaService.
 */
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

                // Each element must parse as a long, or long.Parse throws FormatException and the
                // whole conversion fails.
                string[] areaIDs = template.Destination.Split(',');
                var destinationNames = new StringBuilder();
                for (int i = 0; i < areaIDs.Length; i++)
                {
                    long areaID = long.Parse(areaIDs[i]);
                    // One area lookup runs for each ID in each fee row.
                    Area areaModel = areaService.GetArea(areaID);
                    destinationNames.Append(areaModel.Name + "、");

                }
                // Names are joined with "、" and the trailing separator is trimmed; e.g. IDs "1,2"
                // for areas A and B give "A、B".
                df.DestinationName = destinationNames.ToString().TrimEnd('、');


                lst.Add(df);

            }
            return lst;
        }


    }
}
