/*
 * Contract for placing a quick call given a phone number and a name.
 */
namespace GarveLor.Helpers
{
	public interface IPhoneCall
	{
        void MakeQuickCall(string PhoneNumber, string Name);
	}
}
