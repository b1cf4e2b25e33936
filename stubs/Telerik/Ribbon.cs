// Stand-in for Telerik UI for WPF: the ribbon (RadRibbonView with its tabs, groups, buttons, gallery,
// quick access toolbar and backstage), RadButton, RadDropDownButton, RadBusyIndicator and RadPdfViewer.
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using Telerik.Windows;

namespace Telerik.Windows.Controls
{
    /// <summary>
    /// The ribbon: a tab control of <see cref="RadRibbonTab"/>s. Beside the tab headers the application
    /// button (<see cref="ApplicationButtonContent"/>) opens the backstage, followed by the quick access
    /// toolbar and a help button that raises <see cref="HelpRequested"/>. The quick access toolbar and the
    /// backstage are logical children, so they take the ribbon's DataContext. The ribbon is a focus scope:
    /// a routed command of its buttons that nothing on the way up handles goes on to the element that has
    /// the focus in the window.
    /// </summary>
    public class RadRibbonView : TabControl
    {
        private const string TemplateXaml =
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' TargetType='TabControl'>" +
            "<DockPanel><StackPanel DockPanel.Dock='Top' Orientation='Horizontal'>" +
            "<ToggleButton Name='PART_File' Content='{Binding ApplicationButtonContent, RelativeSource={RelativeSource TemplatedParent}}' Margin='2'/>" +
            "<Popup IsOpen='{Binding IsChecked, ElementName=PART_File}' StaysOpen='False' PlacementTarget='{Binding ElementName=PART_File}'>" +
            "<ContentPresenter Content='{Binding Backstage, RelativeSource={RelativeSource TemplatedParent}}'/></Popup>" +
            "<ContentPresenter Content='{Binding QuickAccessToolBar, RelativeSource={RelativeSource TemplatedParent}}'/>" +
            "<TabPanel IsItemsHost='True'/>" +
            "<Button Name='PART_Help' Content='?' Margin='2'/>" +
            "</StackPanel><ContentPresenter ContentSource='SelectedContent'/></DockPanel></ControlTemplate>";

        public RadRibbonView()
        {
            Template = (ControlTemplate)System.Windows.Markup.XamlReader.Parse(TemplateXaml);
            FocusManager.SetIsFocusScope(this, true);
        }

        public static readonly DependencyProperty ApplicationButtonContentProperty = DependencyProperty.Register(
            nameof(ApplicationButtonContent), typeof(object), typeof(RadRibbonView));

        /// <summary>
        /// What the button that opens the backstage shows.
        /// </summary>
        public object ApplicationButtonContent
        {
            get { return GetValue(ApplicationButtonContentProperty); }
            set { SetValue(ApplicationButtonContentProperty, value); }
        }

        public override void OnApplyTemplate()
        {
            base.OnApplyTemplate();
            if (GetTemplateChild("PART_Help") is Button help)
                help.Click += (sender, e) => RaiseEvent(new RadRoutedEventArgs(HelpRequestedEvent, this));
        }

        public static readonly DependencyProperty QuickAccessToolBarProperty = DependencyProperty.Register(
            nameof(QuickAccessToolBar), typeof(QuickAccessToolBar), typeof(RadRibbonView),
            new PropertyMetadata(null, OnLogicalPartChanged));

        public static readonly DependencyProperty BackstageProperty = DependencyProperty.Register(
            nameof(Backstage), typeof(RadRibbonBackstage), typeof(RadRibbonView),
            new PropertyMetadata(null, OnLogicalPartChanged));

        /// <summary>
        /// Raised by the ribbon's help button.
        /// </summary>
        public static readonly RoutedEvent HelpRequestedEvent = EventManager.RegisterRoutedEvent(
            nameof(HelpRequested), RoutingStrategy.Bubble, typeof(RadRoutedEventHandler), typeof(RadRibbonView));

        public QuickAccessToolBar QuickAccessToolBar
        {
            get { return (QuickAccessToolBar)GetValue(QuickAccessToolBarProperty); }
            set { SetValue(QuickAccessToolBarProperty, value); }
        }

        public RadRibbonBackstage Backstage
        {
            get { return (RadRibbonBackstage)GetValue(BackstageProperty); }
            set { SetValue(BackstageProperty, value); }
        }

        public event RadRoutedEventHandler HelpRequested
        {
            add { AddHandler(HelpRequestedEvent, value); }
            remove { RemoveHandler(HelpRequestedEvent, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return LogicalChildrenHelper.Append(base.LogicalChildren, QuickAccessToolBar, Backstage); }
        }

        private static void OnLogicalPartChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            var ribbon = (RadRibbonView)d;
            ribbon.RemoveLogicalChild(e.OldValue);
            ribbon.AddLogicalChild(e.NewValue);
        }
    }

    public class QuickAccessToolBar : ItemsControl
    {
    }

    /// <summary>
    /// The backstage (application menu): a tab control of <see cref="RadRibbonBackstageItem"/>s. It opens
    /// on its first selectable item.
    /// </summary>
    public class RadRibbonBackstage : TabControl
    {
        public RadRibbonBackstage()
        {
            Loaded += (sender, e) =>
            {
                if (SelectedItem is RadRibbonBackstageItem item && !item.IsSelectable)
                    SelectedItem = Items.OfType<RadRibbonBackstageItem>().FirstOrDefault(i => i.IsSelectable);
            };
        }
    }

    /// <summary>
    /// A backstage entry. Pressing it raises <see cref="Click"/> and executes its <see cref="Command"/>;
    /// it is selected (its content shown) only when <see cref="IsSelectable"/> is true.
    /// </summary>
    public class RadRibbonBackstageItem : TabItem
    {
        public static readonly DependencyProperty IsSelectableProperty = DependencyProperty.Register(
            nameof(IsSelectable), typeof(bool), typeof(RadRibbonBackstageItem), new PropertyMetadata(true));

        public static readonly DependencyProperty CommandProperty = DependencyProperty.Register(
            nameof(Command), typeof(ICommand), typeof(RadRibbonBackstageItem));

        public ICommand Command
        {
            get { return (ICommand)GetValue(CommandProperty); }
            set { SetValue(CommandProperty, value); }
        }

        public static readonly RoutedEvent ClickEvent = EventManager.RegisterRoutedEvent(
            nameof(Click), RoutingStrategy.Bubble, typeof(RoutedEventHandler), typeof(RadRibbonBackstageItem));

        public bool IsSelectable
        {
            get { return (bool)GetValue(IsSelectableProperty); }
            set { SetValue(IsSelectableProperty, value); }
        }

        public event RoutedEventHandler Click
        {
            add { AddHandler(ClickEvent, value); }
            remove { RemoveHandler(ClickEvent, value); }
        }

        protected override void OnMouseLeftButtonDown(MouseButtonEventArgs e)
        {
            RaiseEvent(new RoutedEventArgs(ClickEvent, this));
            if (Command is RoutedCommand routed)
            {
                if (routed.CanExecute(null, this))
                    routed.Execute(null, this);
            }
            else if (Command != null && Command.CanExecute(null))
                Command.Execute(null);
            if (IsSelectable)
                base.OnMouseLeftButtonDown(e);
            else
                e.Handled = true;
        }
    }

    /// <summary>
    /// A ribbon tab: its <see cref="Items"/> are the <see cref="RadRibbonGroup"/>s, shown side by side
    /// when the tab is selected.
    /// </summary>
    [System.Windows.Markup.ContentProperty(nameof(Items))]
    public class RadRibbonTab : TabItem
    {
        private readonly ItemsControl groups = new ItemsControl();

        public RadRibbonTab()
        {
            var panel = new FrameworkElementFactory(typeof(StackPanel));
            panel.SetValue(StackPanel.OrientationProperty, Orientation.Horizontal);
            groups.ItemsPanel = new ItemsPanelTemplate(panel);
            Content = groups;
        }

        public ItemCollection Items
        {
            get { return groups.Items; }
        }
    }

    /// <summary>
    /// A group of ribbon controls with its <see cref="HeaderedItemsControl.Header"/> below them.
    /// </summary>
    public class RadRibbonGroup : HeaderedItemsControl
    {
        private const string TemplateXaml =
            "<ControlTemplate xmlns='http://schemas.microsoft.com/winfx/2006/xaml/presentation' TargetType='HeaderedItemsControl'>" +
            "<DockPanel Margin='2'><ContentPresenter DockPanel.Dock='Bottom' ContentSource='Header' HorizontalAlignment='Center'/>" +
            "<ItemsPresenter/></DockPanel></ControlTemplate>";

        public RadRibbonGroup()
        {
            Template = (ControlTemplate)System.Windows.Markup.XamlReader.Parse(TemplateXaml);
        }
    }

    public class RadButton : Button
    {
    }

    public class RadRibbonButton : RadButton
    {
    }

    public class RadRibbonToggleButton : ToggleButton
    {
    }

    /// <summary>
    /// A button that opens a drop-down showing <see cref="DropDownContent"/>. A click toggles
    /// <see cref="IsOpen"/>; closing the drop-down (a click outside) resets it. The content is a logical
    /// descendant of the button, so routed events from it (e.g. a grid's selection change) bubble to the
    /// button.
    /// </summary>
    public class RadDropDownButton : RadButton
    {
        public static readonly DependencyProperty IsOpenProperty = DependencyProperty.Register(
            nameof(IsOpen), typeof(bool), typeof(RadDropDownButton),
            new FrameworkPropertyMetadata(false, FrameworkPropertyMetadataOptions.BindsTwoWayByDefault, OnIsOpenChanged));

        public static readonly DependencyProperty DropDownContentProperty = DependencyProperty.Register(
            nameof(DropDownContent), typeof(object), typeof(RadDropDownButton),
            new PropertyMetadata(null, OnDropDownContentChanged));

        private readonly Popup dropDown;
        private readonly ContentControl dropDownHost;

        public RadDropDownButton()
        {
            dropDownHost = new ContentControl();
            dropDown = new Popup
            {
                Child = dropDownHost,
                PlacementTarget = this,
                Placement = PlacementMode.Bottom,
                StaysOpen = false,
            };
            dropDown.Closed += (sender, e) => SetCurrentValue(IsOpenProperty, false);
            AddLogicalChild(dropDown);
        }

        public bool IsOpen
        {
            get { return (bool)GetValue(IsOpenProperty); }
            set { SetValue(IsOpenProperty, value); }
        }

        public object DropDownContent
        {
            get { return GetValue(DropDownContentProperty); }
            set { SetValue(DropDownContentProperty, value); }
        }

        protected override IEnumerator LogicalChildren
        {
            get { return LogicalChildrenHelper.Append(base.LogicalChildren, dropDown); }
        }

        protected override void OnClick()
        {
            SetCurrentValue(IsOpenProperty, !IsOpen);
            base.OnClick();
        }

        private static void OnIsOpenChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadDropDownButton)d).dropDown.IsOpen = (bool)e.NewValue;
        }

        private static void OnDropDownContentChanged(DependencyObject d, DependencyPropertyChangedEventArgs e)
        {
            ((RadDropDownButton)d).dropDownHost.Content = e.NewValue;
        }
    }

    /// <summary>
    /// The ribbon's split button; the stand-in opens its drop-down on any click.
    /// </summary>
    public class RadRibbonSplitButton : RadDropDownButton
    {
    }

    /// <summary>
    /// A gallery of <see cref="RadGalleryItem"/>s with single selection.
    /// </summary>
    public class RadGallery : ListBox
    {
    }

    public class RadGalleryItem : ListBoxItem
    {
    }

    /// <summary>
    /// Shows that work is going on; the stand-in keeps <see cref="IsBusy"/> and draws only its content.
    /// </summary>
    public class RadBusyIndicator : ContentControl
    {
        public static readonly DependencyProperty IsBusyProperty = DependencyProperty.Register(
            nameof(IsBusy), typeof(bool), typeof(RadBusyIndicator), new PropertyMetadata(false));

        public bool IsBusy
        {
            get { return (bool)GetValue(IsBusyProperty); }
            set { SetValue(IsBusyProperty, value); }
        }
    }

    /// <summary>
    /// A PDF viewer; the stand-in renders no PDF and shows the name of its <see cref="DocumentSource"/>.
    /// </summary>
    public class RadPdfViewer : ContentControl
    {
        public static readonly DependencyProperty DocumentSourceProperty = DependencyProperty.Register(
            nameof(DocumentSource), typeof(object), typeof(RadPdfViewer),
            new PropertyMetadata(null, (d, e) => ((RadPdfViewer)d).Content = (e.NewValue as System.Uri)?.LocalPath ?? e.NewValue));

        public object DocumentSource
        {
            get { return GetValue(DocumentSourceProperty); }
            set { SetValue(DocumentSourceProperty, value); }
        }
    }

    internal static class LogicalChildrenHelper
    {
        /// <summary>
        /// The children of <paramref name="children"/> followed by the non-null <paramref name="more"/>.
        /// </summary>
        internal static IEnumerator Append(IEnumerator children, params object[] more)
        {
            var all = new List<object>();
            if (children != null)
            {
                while (children.MoveNext())
                    all.Add(children.Current);
            }
            foreach (object child in more)
            {
                if (child != null)
                    all.Add(child);
            }
            return all.GetEnumerator();
        }
    }
}
