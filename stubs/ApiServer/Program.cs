// Stand-in for the maker's API server, which is not rebuilt: it listens on the address given as
// the first argument (http://localhost:8731/api/, the setting ApiUrl, when none is given), prints
// the form fields of each call and answers with no commands, so it offers no update and changes no
// key.
using System;
using System.IO;
using System.Net;
using System.Text;

namespace ApiServer
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string prefix = args.Length > 0 ? args[0] : "http://localhost:8731/api/";
            var listener = new HttpListener();
            listener.Prefixes.Add(prefix);
            listener.Start();
            Console.WriteLine("Listening on " + prefix);
            while (true)
            {
                var context = listener.GetContext();
                string form = new StreamReader(context.Request.InputStream).ReadToEnd();
                Console.WriteLine("Call to " + context.Request.Url);
                foreach (string pair in form.Split(new[] { '&' }, StringSplitOptions.RemoveEmptyEntries))
                {
                    string[] field = pair.Split('=');
                    Console.WriteLine("  " + WebUtility.UrlDecode(field[0]) + " = " + WebUtility.UrlDecode(field[1]));
                }
                byte[] answer = Encoding.UTF8.GetBytes("<answer />");
                context.Response.ContentType = "text/xml";
                context.Response.OutputStream.Write(answer, 0, answer.Length);
                context.Response.Close();
            }
        }
    }
}
