using SellaVia.Common;

namespace MITALOR.Data
{
    public class DataBaseServiceFactory : IServiceFactory
    {
        /// <summary>
        /// 建立 DataBase Service 实例
        /// </summary>
        public IService CreateService()
        {
            return new DataBaseService();
        }
    }
}
