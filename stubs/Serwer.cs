// Stand-in for the sync server (the SQL Server Compact agent in front of the publisher) and for
// the slopes' webcams. The program reaches it through the proxy set in src/App.config, so every
// request line carries the absolute address. Start: stubs.exe <publication file> [port]
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

public static class Serwer
{
    public static void Main(string[] args)
    {
        Start(args[0], args.Length > 1 ? int.Parse(args[1]) : 8123);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Listens on 127.0.0.1 (port 0 takes a free one). The publication file holds one line a
    /// table, "table;value1;...;value11", and is read at every request, so an edit shows at the
    /// next sync; its name without the extension is the publication's name.
    /// </summary>
    public static TcpListener Start(string publicationFile, int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread loop = new Thread(() =>
        {
            try
            {
                while (true)
                    using (TcpClient client = listener.AcceptTcpClient())
                    {
                        // CheckConnection aborts its request once it has the status line.
                        try { Answer(client.GetStream(), Path.GetFullPath(publicationFile)); }
                        catch (IOException) { }
                    }
            }
            catch (SocketException) { } // Stop() ends the loop.
        });
        loop.IsBackground = true;
        loop.Start();
        return listener;
    }

    private static void Answer(NetworkStream stream, string publicationFile)
    {
        StreamReader request = new StreamReader(stream);
        Uri address = new Uri(request.ReadLine().Split(' ')[1]);
        while (request.ReadLine().Length != 0) { }
        string status = "200 OK", type = "text/plain; charset=utf-8";
        byte[] body;
        if (address.AbsolutePath.EndsWith("/sqlcesa35.dll"))
        {
            string publication = Path.GetFileNameWithoutExtension(publicationFile);
            if (address.Query == "")
                body = Encoding.UTF8.GetBytes("SQL Server Compact Server Agent");
            else if (address.Query == "?publikacja=" + publication)
                body = File.ReadAllBytes(publicationFile);
            else
            {
                status = "404 Not Found";
                body = Encoding.UTF8.GetBytes("No publication " + address.Query);
            }
        }
        else
        {
            type = "image/jpeg";
            body = Camera(address);
        }
        byte[] head = Encoding.ASCII.GetBytes("HTTP/1.1 " + status + "\r\nContent-Type: " + type +
            "\r\nContent-Length: " + body.Length + "\r\nConnection: close\r\n\r\n");
        stream.Write(head, 0, head.Length);
        stream.Write(body, 0, body.Length);
    }

    // A webcam's picture, drawn at the moment of the request: its address and the time.
    private static byte[] Camera(Uri address)
    {
        using (Bitmap picture = new Bitmap(320, 240))
        using (Graphics g = Graphics.FromImage(picture))
        using (Font font = new Font(FontFamily.GenericSansSerif, 10))
        using (MemoryStream jpeg = new MemoryStream())
        {
            g.Clear(Color.SteelBlue);
            g.DrawString(address + "\n" + DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), font, Brushes.White,
                new RectangleF(10, 10, 300, 220));
            picture.Save(jpeg, ImageFormat.Jpeg);
            return jpeg.ToArray();
        }
    }
}
