#pragma warning disable 1591

namespace alroNex.Droid {
	
	
	/// <summary>
	/// Class containing all the different resource IDs defined by this application.
	/// </summary>
	[global::System.CodeDom.Compiler.GeneratedCodeAttribute("Xamarin.Android.Build.Tasks", "13.0.0.73")]
	public partial class Resource {
		static Resource() {
			global::Android.Runtime.ResourceIdManager.UpdateIdValues();
		}
	}
}
