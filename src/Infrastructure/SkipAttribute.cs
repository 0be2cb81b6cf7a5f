/*
 * Marker attribute: an action or controller carrying it bypasses AuthorizedFilterAttribute.
 */
using System;
namespace MIDENIA.App.BMC.UI.Infrastructure
{
    public class SkipAttribute : Attribute
    {
    }

}
