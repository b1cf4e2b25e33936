/*
 * Project data store for this assembly; files default to the "MITALOR" extension.
 */
using SellaVia.Data;

namespace MITALOR.Project
{
  internal sealed class MITALORData : StructureData
  {
    internal MITALORData() : base( typeof( MITALORData ).Assembly, string.Empty )
    {
      DefaultFileExtension = "MITALOR";
    }
  }
}
