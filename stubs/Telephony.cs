// Stand-in for the phone's dialler (Microsoft.WindowsMobile.Telephony): a desktop has no line
// to call on, so it reports the number dialled on standard output.
using System;

namespace Microsoft.WindowsMobile.Telephony
{
    public class Phone
    {
        public void Talk(string phoneNumber)
        {
            Console.WriteLine("Phone.Talk: " + phoneNumber);
        }
    }
}
