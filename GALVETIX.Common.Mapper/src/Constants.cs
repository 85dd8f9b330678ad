/*
 * Resource base names used for status and error text lookups.
 */
namespace GALVETIX.Common.Mapper {
  public class Constants {
    public const string
      cszStatusResourceFile = "GALVETIX.Common.Mapper.Statuses",
      cszErrorResourceFile = "GALVETIX.Common.Mapper.Errors";
  }
}
