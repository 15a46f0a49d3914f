// Stand-in for the phone's mail (Microsoft.WindowsMobile.PocketOutlook): each message sent is
// dropped as a file into the folder "outbox" beside the program instead of going out.
using System;
using System.Collections.Generic;
using System.IO;

namespace Microsoft.WindowsMobile.PocketOutlook
{
    public class Recipient
    {
        public readonly string Address;

        public Recipient(string address) { Address = address; }
    }

    public class EmailMessage
    {
        public readonly List<Recipient> To = new List<Recipient>();
        public string Subject = "";
        public string BodyText = "";

        public void Send(string accountName)
        {
            string outbox = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "outbox");
            Directory.CreateDirectory(outbox);
            List<string> to = To.ConvertAll(r => r.Address);
            File.WriteAllText(Path.Combine(outbox, DateTime.Now.Ticks + ".eml"),
                "X-Account: " + accountName + "\r\nTo: " + string.Join(", ", to) + "\r\nSubject: " + Subject + "\r\n\r\n" + BodyText);
        }
    }
}
