// Stand-in for the in-context help of BelneLia.AspenPlus.MMControls: the help context and id attached to an element.
using System.Windows;

namespace BelneLia.AspenPlus.MMControls
{
	public static class MMInContextGuidance
	{
		public static readonly DependencyProperty HelpContextProperty = DependencyProperty.RegisterAttached(
			"HelpContext", typeof(string), typeof(MMInContextGuidance));

		public static readonly DependencyProperty HelpIdProperty = DependencyProperty.RegisterAttached(
			"HelpId", typeof(int), typeof(MMInContextGuidance));

		public static void SetHelpContext(DependencyObject element, string value)
		{
			element.SetValue(HelpContextProperty, value);
		}

		public static void SetHelpId(DependencyObject element, int value)
		{
			element.SetValue(HelpIdProperty, value);
		}
	}
}
