/*
 * Provides the plus module service, which always reports itself locked and disabled, along with
 * the factory the service runtime loads by type name and a window for entering a password. The
 * window fetches the service through ApplicationServices when it is built. Its buttons call the
 * service's password check and lock methods and show the outcome in a text line.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using MITALOR.Contracts;
using MITALOR.Services;

namespace MITALOR.Extended
{
    /// <summary>
    /// The plus module is a paid unlock. No password unlocks it, so it stays locked, and a locked
    /// module cannot be switched on.
    /// </summary>
    internal class PlusService : IPlusService
    {
        public event PropertyChangedEventHandler PropertyChanged;

        public string Name => GetType().FullName;

        public bool IsUnlock => false;

        /// <summary>
        /// The getter always returns false and the setter discards its value, so switching the
        /// module on has no effect.
        /// </summary>
        public bool Enabled
        {
            get => false;
            set { }
        }

        public bool WillUnlock(string passwort) => false;

        /// <summary>
        /// Delegates to WillUnlock, so every password, including an empty one, is rejected.
        /// </summary>
        public bool CheckPasswort(string passwort) => WillUnlock(passwort);

        public void DoLock() { }

        public void OnApplicationServiceLoadFinished(IApplicationService sender) { }

        public void Dispose() { }
    }

    public class PlusServiceFactory : SellaVia.Common.IServiceFactory
    {
        public SellaVia.Common.IService CreateService()
        {
            return new PlusService();
        }
    }

    /// <summary>
    /// Window to unlock the plus module with a password, or to lock it again.
    /// </summary>
    public class PlusServiceWindow : Window
    {
        public PlusServiceWindow()
        {
            Title = "MITALOR PLUS";
            Width = 300;
            SizeToContent = SizeToContent.Height;
            // The first request creates and loads the default runtime; the result is null when no
            // loaded service implements IPlusService.
            IPlusService plus = ApplicationServices.getService<IPlusService>();
            var password = new PasswordBox { Margin = new Thickness(4) };
            var state = new TextBlock { Margin = new Thickness(4) };
            var unlock = new Button { Content = "Unlock", Margin = new Thickness(4) };
            var lockButton = new Button { Content = "Lock", Margin = new Thickness(4) };
            // Without a service, or with a rejected password, the text reports an invalid
            // password; with this PlusService every click ends there.
            unlock.Click += (s, e) => state.Text = plus != null && plus.CheckPasswort(password.Password) ? "Unlocked" : "The password is not valid.";
            // Shows "Locked" even when no service was found.
            lockButton.Click += (s, e) => { plus?.DoLock(); state.Text = "Locked"; };
            var panel = new StackPanel();
            panel.Children.Add(password);
            panel.Children.Add(unlock);
            panel.Children.Add(lockButton);
            panel.Children.Add(state);
            Content = panel;
        }
    }
}
