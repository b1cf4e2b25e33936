using System.ComponentModel;

namespace MITALOR.Contracts
{
    public interface IPlusService : IService,INotifyPropertyChanged
    {
        /// <summary>
        /// Enabled is separate from IsUnlock: a module can be unlocked and still switched off.
        /// </summary>
        bool Enabled { get; set; }

        /// <summary>
        /// True if the module is already unlocked
        /// </summary>
        bool IsUnlock { get; }


        /// <summary>
        /// will unlock with this string ?
        /// </summary>
        /// <param name="passwort"></param>
        /// <returns></returns>
        bool WillUnlock(string passwort);

        /// <summary>
        /// Unlock with this string
        /// </summary>
        /// <param name="passwort"></param>
        /// <returns></returns>
        bool CheckPasswort(string passwort);


        /// <summary>
        /// Dings wieder schliessen
        /// </summary>
        void DoLock();
    }
}
