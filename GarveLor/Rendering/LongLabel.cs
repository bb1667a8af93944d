/*
 * A Label subclass that adds nothing; its constructor is empty.
 */
using Xamarin.Forms;

namespace GarveLor.Rendering {
    public class LongLabel : Label{
        public LongLabel() {

        }
    }
}
