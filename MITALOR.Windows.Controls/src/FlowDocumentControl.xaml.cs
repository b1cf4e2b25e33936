/*
 * Exposes a bindable Document dependency property and pushes each new value into the inner element
 * named FlowDocument, substituting an empty FlowDocument when the value is null.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace MITALOR.Windows.Controls
{
	/// <summary>
	/// FlowDocumentControl.xaml 的交互逻辑
	/// </summary>
	public partial class FlowDocumentControl : UserControl
	{
		public static readonly DependencyProperty DocumentProperty =
			DependencyProperty.Register("Document",
				typeof(FlowDocument),
				typeof(FlowDocumentControl),
				new PropertyMetadata(OnDocumentChanged));

		public FlowDocumentControl()
		{
			this.InitializeComponent();
		}

		public FlowDocument Document
		{
			get { return (FlowDocument)GetValue(DocumentProperty); }
			set { SetValue(DocumentProperty, value); }
		}

		private static void OnDocumentChanged(DependencyObject d,
			DependencyPropertyChangedEventArgs e)
		{
			FlowDocumentControl m = (FlowDocumentControl)d;
			// Binding Document to null therefore shows a blank document rather than keeping the
			// previous one.
			m.FlowDocument.Document = e.NewValue == null ? new FlowDocument() : (FlowDocument)e.NewValue;
		}
	}
}
