#pragma warning disable 1591

namespace GarveLor.Droid {
	
	
	public partial class Resource {

		public partial class Drawable {

			/// <summary>
			/// A name already declared in another part of these nested classes fails to compile.
			/// </summary>
			public const int torlerix_icon = 2131231312;
		}

		public partial class Id {

			public const int playButton = 2131296256;

			public const int videoView = 2131296257;
		}

		public partial class Layout {

			public const int video_view = 2131427328;
		}
	}
}
#pragma warning restore 1591
