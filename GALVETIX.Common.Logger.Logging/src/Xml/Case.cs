/*
 * Letter-casing choices for generated XML names, including two camel-case variants.
 */
namespace GALVETIX.Common.Logger.Logging.Xml
{
    public enum Case
    {
        Lower,
        Upper,
        HeadsDownCamel,
        HeadsUpCamel
    }    
}
