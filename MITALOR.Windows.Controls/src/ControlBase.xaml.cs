/*
 * Generic base controls that pair a WPF UserControl with a view model it creates itself.
 * ControlBase's ViewModel setter moves the PropertyChanged and Update subscriptions from the old
 * instance to the new one, and sets DataContext only once the control is loaded. InputControlBase
 * also forwards Loaded and Unloaded to the view model and adopts a view model of the right type
 * already in DataContext when it loads. It rebinds DataContext whenever Update fires, and
 * subscribes to the culture-change command only while loaded.
 */
using System;
using System.Globalization;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Windows.Controls.Primitives;

namespace MITALOR.Windows.Controls
{
    /// <summary>
    /// 窗体基类
    /// </summary>
    /// <typeparam name="ViewModelType">视图数据,标识窗体中将要使用的数据类</typeparam>
    public class ControlBase<ViewModelType> : UserControl where ViewModelType : MITALOR.ViewModel.ViewModelBase, new()
    {
        public ControlBase()
        {
            // This calls the virtual setter, so in InputControlBase the override runs during base
            // construction. As a result, ViewModel.OnLoaded is subscribed before the control's own
            // OnLoaded and runs first on each Loaded.
            ViewModel = new ViewModelType();
        }
        private ViewModelType m_viewModel = default(ViewModelType);
        protected virtual ViewModelType ViewModel
        {
            get
            {
                return m_viewModel;
            }
            set
            {
                // Unsubscribing from the outgoing instance keeps it from calling back into this
                // control. Assigning the same instance again removes and re-adds the handlers,
                // leaving exactly one subscription.
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged -= OnPropertyChanged;
                    ViewModel.Update -= OnUpdate;
                }
                m_viewModel = value;
                if (ViewModel != null)
                {
                    ViewModel.PropertyChanged += OnPropertyChanged;
                    ViewModel.Update += OnUpdate;
                }

                // Before loading, DataContext is left alone here; InputControlBase.OnLoaded sets
                // it when the control loads.
                if (this.IsLoaded)
                    DataContext = value;
            }
        }
        protected virtual void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
        }
        protected virtual void OnUpdate(object sender, EventArgs e)
        {
        }
    }

    /// <summary>
    /// 窗体基类
    /// </summary>
    /// <typeparam name="ViewModelType">视图数据,标识窗体中将要使用的数据类</typeparam>
    public class InputControlBase<ViewModelType> : ControlBase<ViewModelType> where ViewModelType : MITALOR.ViewModel.ViewModelBase, new()
    {
        public InputControlBase()
        {
            Loaded += OnLoaded;
            Unloaded += OnCultureDetach;
        }

        protected override ViewModelType ViewModel
        {
            get
            {
                return base.ViewModel;
            }
            set
            {
                if (ViewModel != null)
                {
                    Loaded -= ViewModel.OnLoaded;
                    Unloaded -= ViewModel.OnUnLoaded;
                }
                base.ViewModel = value;
                if (ViewModel != null)
                {
                    Loaded += ViewModel.OnLoaded;
                    Unloaded += ViewModel.OnUnLoaded;

                    // A view model assigned after the control has already loaded would otherwise
                    // never see Loaded, so its handler is invoked directly.
                    if (this.IsLoaded)
                        ViewModel.OnLoaded(this, new RoutedEventArgs());
                }
            }
        }

        protected override void OnUpdate(object sender, EventArgs e)
        {
            // Clearing first makes WPF see a real DataContext change and re-evaluate all bindings,
            // even though the same instance is assigned back.
            DataContext = null;
            DataContext = ViewModel;
        }

        private bool m_cultureChangedAttached = false;

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // A view model supplied from outside through DataContext replaces the constructed one;
            // otherwise the constructed one is published as DataContext.
            if ((this.DataContext is ViewModelType) && (this.DataContext != null))
                ViewModel = (ViewModelType)this.DataContext;
            else
                DataContext = ViewModel;
            // Loaded can fire many times; the flag keeps the culture handler from being attached
            // more than once. It is detached on Unloaded and attached again on the next Loaded.
            if (!m_cultureChangedAttached)
            {
                // The command is shared, so any subscription left attached would keep this control
                // referenced and receiving culture changes after it unloads.
                Commands.CommandProvider.cmdCultureChange.Executed += new SellaVia.WPF.Controlls.LanguageChangeEventHandler(OnCultureChanged);
                m_cultureChangedAttached = true;
            }
        }
        private void OnUnLoaded(object sender, RoutedEventArgs e)
        {
            DataContext = null;
        }

        private void OnCultureDetach(object sender, RoutedEventArgs e)
        {
            if (m_cultureChangedAttached)
            {
                Commands.CommandProvider.cmdCultureChange.Executed -= new SellaVia.WPF.Controlls.LanguageChangeEventHandler(OnCultureChanged);
                m_cultureChangedAttached = false;
            }
        }

        private void OnCultureChanged(object sender, CultureInfo newCulture, CultureInfo oldCulture)
        {
            ViewModel.OnCultureChanged(sender, newCulture, oldCulture);
        }
    }
}
