using System.Diagnostics;

namespace LanvoTia.Receiver.Properties {
	[DebuggerNonUserCode()]
	[System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
	class Resources {
		
		private static global::System.Resources.ResourceManager resourceMan;
		
		private static global::System.Globalization.CultureInfo resourceCulture;
		
		internal Resources() {
		}
		
		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Resources.ResourceManager ResourceManager {
			get {
				if (object.ReferenceEquals(resourceMan, null)) {
					global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("LanvoTia.Receiver.Properties.Resources", typeof(Resources).Assembly);
					resourceMan = temp;
				}
				return resourceMan;
			}
		}

		[global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
		internal static global::System.Globalization.CultureInfo Culture {
			get {
				return resourceCulture;
			}
			set {
				resourceCulture = value;
			}
		}

		internal static System.Drawing.Bitmap About {
			get {
				object obj = ResourceManager.GetObject("About", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap About1 {
			get {
				object obj = ResourceManager.GetObject("About1", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap BlueBall1 {
			get {
				object obj = ResourceManager.GetObject("BlueBall1", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap BlueBall11 {
			get {
				object obj = ResourceManager.GetObject("BlueBall11", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap BlumeRot_2 {
			get {
				object obj = ResourceManager.GetObject("BlumeRot_2", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap BlumeRot_21 {
			get {
				object obj = ResourceManager.GetObject("BlumeRot_21", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap BlumeRot_22 {
			get {
				object obj = ResourceManager.GetObject("BlumeRot_22", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap briritor {
			get {
				object obj = ResourceManager.GetObject("briritor", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap DialogImage {
			get {
				object obj = ResourceManager.GetObject("DialogImage", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap DialogImage1 {
			get {
				object obj = ResourceManager.GetObject("DialogImage1", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap DialogImage2 {
			get {
				object obj = ResourceManager.GetObject("DialogImage2", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap DialogImage3 {
			get {
				object obj = ResourceManager.GetObject("DialogImage3", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap DialogImage4 {
			get {
				object obj = ResourceManager.GetObject("DialogImage4", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap Logo {
			get {
				object obj = ResourceManager.GetObject("Logo", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap Logo1 {
			get {
				object obj = ResourceManager.GetObject("Logo1", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}

		internal static System.Drawing.Bitmap LogoSmall {
			get {
				object obj = ResourceManager.GetObject("LogoSmall", resourceCulture);
				return ((global::System.Drawing.Bitmap)(obj));
			}
		}
	}
}
