/*
 * General data of a position: a remark and a count, with change notification and XML values.
 */
namespace MITALOR.Contracts
{
    public interface ICommon : System.ComponentModel.INotifyPropertyChanged, SellaVia.Data.IDataXMLValues
    {
        string Remark { get; set; }
        int Count { get; set; }

        bool Equals(ICommon obj);
    }
}
