// Stand-in for the exchange-rate web service that the program's proxy (CurrencyConvertor) calls:
// the server at the proxy's address is gone. A small SOAP 1.1 server on 127.0.0.1 that answers
// ConversionRate(FromCurrency, ToCurrency) with the cross rate of its own table of currency values,
// and a SOAP fault for a code that the table lacks. The program reaches it as its HTTP proxy.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Security;
using System.Text;
using System.Threading;
using System.Xml;

public static class RateService
{
    private const string ServiceNamespace = "http://www.webserviceX.NET/";

    /// <summary>
    /// US dollars for one unit of each currency of currencies.xml.
    /// </summary>
    private static readonly Dictionary<string, double> Values = new Dictionary<string, double>
    {
        { "AUD", 0.66 }, { "CAD", 0.73 }, { "CHF", 1.13 }, { "CNY", 0.138 },
        { "EUR", 1.08 }, { "GBP", 1.27 }, { "INR", 0.012 }, { "JPY", 0.0067 },
        { "NOK", 0.093 }, { "RUB", 0.011 }, { "SEK", 0.095 }, { "USD", 1.0 }
    };

    /// <summary>
    /// Usage: Stubs.exe PORT
    /// </summary>
    public static void Main(string[] args)
    {
        TcpListener listener = Start(int.Parse(args[0], CultureInfo.InvariantCulture));
        Console.WriteLine("Rate service listening on {0}", listener.LocalEndpoint);
        Thread.Sleep(Timeout.Infinite);
    }

    /// <summary>
    /// Listens on 127.0.0.1 (port 0 takes a free one) and answers on a background thread until
    /// the listener is stopped.
    /// </summary>
    public static TcpListener Start(int port)
    {
        TcpListener listener = new TcpListener(IPAddress.Loopback, port);
        listener.Start();
        Thread thread = new Thread(() =>
        {
            try
            {
                while (true)
                {
                    TcpClient client = listener.AcceptTcpClient();
                    try
                    {
                        Answer(client);
                    }
                    catch (Exception ex)
                    {
                        Console.WriteLine("Bad request: {0}", ex.Message);
                    }
                }
            }
            catch (SocketException)
            {
                // The listener was stopped.
            }
        });
        thread.IsBackground = true;
        thread.Start();
        return listener;
    }

    private static void Answer(TcpClient client)
    {
        using (client)
        using (NetworkStream stream = client.GetStream())
        {
            int length = 0;
            string line;
            // Headers are read until the blank line. A body sent chunked, without Content-Length,
            // is read here as empty, unlike a full HTTP/1.1 server, so its XML load throws and the
            // request is logged as bad.
            while ((line = ReadLine(stream)).Length > 0)
            {
                if (line.StartsWith("Content-Length:", StringComparison.OrdinalIgnoreCase))
                {
                    length = int.Parse(line.Substring(15).Trim(), CultureInfo.InvariantCulture);
                }
                else if (line.StartsWith("Expect:", StringComparison.OrdinalIgnoreCase))
                {
                    Write(stream, "HTTP/1.1 100 Continue\r\n\r\n");
                }
            }

            byte[] body = new byte[length];
            for (int read = 0; read < length; )
            {
                int count = stream.Read(body, read, length - read);
                if (count == 0)
                {
                    throw new EndOfStreamException();
                }
                read += count;
            }

            XmlDocument request = new XmlDocument();
            request.LoadXml(Encoding.UTF8.GetString(body));
            string from = Text(request, "FromCurrency");
            string to = Text(request, "ToCurrency");

            string status;
            string content;
            if (Values.ContainsKey(from) && Values.ContainsKey(to))
            {
                double rate = Math.Round(Values[from] / Values[to], 4);
                Console.WriteLine("ConversionRate({0}, {1}) = {2}", from, to, rate.ToString(CultureInfo.InvariantCulture));
                status = "200 OK";
                content = string.Format(
                    CultureInfo.InvariantCulture,
                    "<ConversionRateResponse xmlns=\"{0}\"><ConversionRateResult>{1}</ConversionRateResult></ConversionRateResponse>",
                    ServiceNamespace,
                    rate);
            }
            else
            {
                Console.WriteLine("ConversionRate({0}, {1}): unknown currency", from, to);
                status = "500 Internal Server Error";
                content = "<soap:Fault><faultcode>soap:Client</faultcode><faultstring>Unknown currency: "
                    + SecurityElement.Escape(Values.ContainsKey(from) ? to : from) + "</faultstring></soap:Fault>";
            }

            byte[] response = Encoding.UTF8.GetBytes(
                "<?xml version=\"1.0\" encoding=\"utf-8\"?><soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body>"
                + content + "</soap:Body></soap:Envelope>");
            // Each connection carries one request and is closed after the answer, where an
            // HTTP/1.1 server would keep it open for more.
            Write(stream, "HTTP/1.1 " + status + "\r\nContent-Type: text/xml; charset=utf-8\r\nContent-Length: "
                + response.Length.ToString(CultureInfo.InvariantCulture) + "\r\nConnection: close\r\n\r\n");
            stream.Write(response, 0, response.Length);
        }
    }

    private static string Text(XmlDocument request, string name)
    {
        XmlNodeList nodes = request.GetElementsByTagName(name, ServiceNamespace);
        return nodes.Count == 0 ? string.Empty : nodes[0].InnerText;
    }

    private static string ReadLine(Stream stream)
    {
        StringBuilder line = new StringBuilder();
        int b;
        while ((b = stream.ReadByte()) >= 0 && b != '\n')
        {
            if (b != '\r')
            {
                line.Append((char)b);
            }
        }
        return line.ToString();
    }

    private static void Write(Stream stream, string text)
    {
        byte[] bytes = Encoding.ASCII.GetBytes(text);
        stream.Write(bytes, 0, bytes.Length);
    }
}
