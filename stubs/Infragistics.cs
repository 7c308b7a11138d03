// Stand-in for the Infragistics helper that the module calls (Infragistics.Windows.Utilities).
using System;
using System.Windows;
using System.Windows.Media;

namespace Infragistics.Windows
{
	public static class Utilities
	{
		/// <summary>The first element of the given type in the visual tree below parent (its children only unless recursive).</summary>
		public static DependencyObject GetDescendantFromType(DependencyObject parent, Type type, bool recursive)
		{
			for (int i = 0; parent is Visual && i < VisualTreeHelper.GetChildrenCount(parent); i++)
			{
				DependencyObject child = VisualTreeHelper.GetChild(parent, i);
				DependencyObject found = type.IsInstanceOfType(child) ? child
					: recursive ? GetDescendantFromType(child, type, true) : null;
				if (found != null)
				{
					return found;
				}
			}
			return null;
		}
	}
}
