namespace MITALOR.Contracts
{
    /// <summary>
    /// Database Service
    /// </summary>
    public interface IDataBaseService : IService, IDataBaseConnection
    {
    }
}
