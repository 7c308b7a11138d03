/*
 * Hosts the landing page as a shell screen and moves its state in and out. InitializeScreen
 * resolves the page from the container, rebuilds a six-slot content state and passes it to the
 * page's Restore. SaveState serializes the page's Save result into a Base64 string. A stored state
 * is decoded from Base64 and deserialized through the nested binder, and anything that is not a
 * six-element object array becomes a fresh empty six-slot array. Closing is cancelled while the
 * page is still finding design changes; otherwise the page's events are unregistered. Zoom changes
 * are passed to the content, and Ctrl plus the mouse wheel scales the zoom.
 */
using System;
using System.Windows.Input;
using System.ComponentModel;

using Unity;

using BelneLia.Visualisation.CommonShell;
using Belnelia.EnergyAnalysis.UserInterface;
using Belnelia.EnergyAnalysis.UserInterface.ItemPages;
using BelneLia.AspenPlus.MMControls;
using BelneLia.Visualisation.UICommon;
using System.Windows;

namespace BelneLia.ActivationDashboard.EnergyAnalysis
{
	/// <summary>
	/// Interaction logic for ActivationForm.xaml
	/// </summary>
	public partial class ActivationForm : ScreenContentControl
	{
		public ActivationForm()
		{
			InitializeComponent();
			this.Closing += ActivationForm_Closing;
			MMInContextGuidance.SetHelpContext(this, "EnergyAnalysis");
			MMInContextGuidance.SetHelpId(this, 13101); 
		}

		void ActivationForm_Closing(object sender, CancelEventArgs e)
		{
			Landing_Template screen = this.Content as Landing_Template;
			if (screen != null)
			{
				if (screen.IsFindingDesignChanges())
				{
					// Cancelling keeps the screen open while the page reports that search is
					// running, and events are unregistered only once the close goes ahead.
					e.Cancel = true;
				}
				else
				{
					screen.UnRegisterEvents();
				}
			}
		}

		public override void InitializeScreen(IUnityContainer container, ScreenSubject screenSubject, ScreenState screenState)
		{
			base.InitializeScreen(container, screenSubject, screenState);
            
			// Content must be set here, because the Restore call at the end casts Content to the
			// landing page.
			this.Content = container.Resolve<Landing_Template>(); 

			UIScreenState uiScreenState = screenState as UIScreenState;
			if (uiScreenState == null)
			{
				uiScreenState = new UIScreenState();
				// With no state at all, the page gets six null slots, the same shape a valid saved
				// state must have.
				uiScreenState.ContentState = new object[6];
			}
			else if (uiScreenState.ContentState != null)
			{
				// ContentState holds the Base64 text written by SaveState, so ToString recovers
				// that string, and malformed text makes FromBase64String throw.
				byte[] contentState = Convert.FromBase64String(uiScreenState.ContentState.ToString());
				var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter { Binder = new ContentStateBinder() };
				var result = bf.Deserialize(new System.IO.MemoryStream(contentState)) as object[];
				// The as cast yields null for any result that is not an object array, so a wrong
				// type and a wrong length both fall back to six empty slots.
				if (result == null || result.Length != 6)
				{
					uiScreenState.ContentState = new object[6];
				}
				else
				{
					uiScreenState.ContentState = result;
				}
			}

			(this.Content as Landing_Template).Restore(uiScreenState);
		}

		public override ScreenState SaveState()
		{
			System.IO.MemoryStream memoryStream = new System.IO.MemoryStream();
			var bf = new System.Runtime.Serialization.Formatters.Binary.BinaryFormatter(); 
			bf.Serialize(memoryStream, (this.Content as Landing_Template).Save());
			memoryStream.Seek(0, System.IO.SeekOrigin.Begin);

			UIScreenState uiScreenState = new UIScreenState();
			// The stored value is a string, which is why InitializeScreen reads it back through
			// ToString.
			uiScreenState.ContentState = Convert.ToBase64String(memoryStream.ToArray());
			return uiScreenState;
		}

		protected override void OnZoomChanged(double oldValue, double newValue)
		{
			IShellZoomable zoomable = this.Content as IShellZoomable;
			if (zoomable != null)
			{
				zoomable.Zoom(newValue);
			}
			base.OnZoomChanged(oldValue, newValue);
		}

		/// <summary>
		/// Binds a saved content state only to plain values, enums and object arrays of mscorlib and to the
		/// landing page's own types, so that restoring a stored state can construct no other type.
		/// </summary>
		private sealed class ContentStateBinder : System.Runtime.Serialization.SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				// Only the simple assembly name is compared, so the version and key parts of
				// assemblyName are ignored.
				string name = new System.Reflection.AssemblyName(assemblyName).Name;
				Type type = null;
				if (name == typeof(Landing_Template).Assembly.GetName().Name)
				{
					// Any type from the landing page's assembly is accepted without further
					// checks.
					type = typeof(Landing_Template).Assembly.GetType(typeName);
				}
				else if (name == typeof(object).Assembly.GetName().Name)
				{
					type = typeof(object).Assembly.GetType(typeName);
					// For an array, its element type is checked: System.Int32[] passes because
					// Int32 is primitive, while System.Collections.Hashtable is rejected.
					Type element = type != null && type.IsArray ? type.GetElementType() : type;
					if (element != null && !(element.IsPrimitive || element.IsEnum || element == typeof(object) || element == typeof(string)
						|| element == typeof(decimal) || element == typeof(DateTime)))
					{
						type = null;
					}
				}
				if (type == null)
				{
					// Throwing stops deserialization, so InitializeScreen fails instead of falling
					// back to an empty state.
					throw new System.Runtime.Serialization.SerializationException("The saved screen state holds a type that may not be restored: " + typeName + ", " + assemblyName);
				}
				return type;
			}
		}

		#region TriggersZoom
		protected override void OnPreviewMouseWheel(MouseWheelEventArgs e)
		{
			if (Keyboard.IsKeyDown(Key.LeftCtrl) ||
				Keyboard.IsKeyDown(Key.RightCtrl))
			{

				if (e.Delta > 0)
				{
					// The factors are reciprocal, so one step up and one down return to the start,
					// e.g. 1.0 → 1.25 → 1.0, and a zero Delta zooms out.
					this.Zoom = this.Zoom * 1.25;
				}
				else
				{
					this.Zoom = this.Zoom * 0.8;
				}
			}

			// Handled is left unset, so the wheel event still goes on after zooming.
			base.OnPreviewMouseWheel(e);
		}
		#endregion
	}
}
