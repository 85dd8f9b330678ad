/*
 * The choice of character placed between words in XML names, or no character.
 */
namespace GALVETIX.Common.Logger.Logging.Xml
{    
    public enum Separator
    {
        Hyphen,
        None,
        Underscore
    }    
}
