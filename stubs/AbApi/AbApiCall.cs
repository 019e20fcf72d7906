// Stand-in for the maker's AbApi library (not available), written from what VideoCompressor
// calls: posts the call's data to the address it is given and hands the XML answer's elements on.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Linq;
using System.Net;
using System.Text;
using System.Xml.Linq;
using AbSettings;

namespace AbApi
{
    public class AbApiCall
    {
        /// <summary>
        /// The form data of the call.
        /// </summary>
        protected Dictionary<string, string> data = new Dictionary<string, string>();

        /// <summary>
        /// The elements below the root of the last answer.
        /// </summary>
        protected List<XElement> Commands = new List<XElement>();

        public virtual void AddDefaultCallParameters()
        {
            data.Add("appName", G.S.AppName);
            data.Add("appVersion", G.S.AppVersion);
        }

        /// <summary>
        /// Posts the default parameters to the url, reads the answer's commands and handles them.
        /// A failed call is logged and returns false.
        /// </summary>
        public bool Call(string url)
        {
            data.Clear();
            AddDefaultCallParameters();
            var form = new NameValueCollection();
            foreach (var entry in data)
                form.Add(entry.Key, entry.Value);
            try
            {
                using (var client = new WebClient())
                {
                    string answer = Encoding.UTF8.GetString(client.UploadValues(url, form));
                    Commands = XDocument.Parse(answer).Root.Elements().ToList();
                }
            }
            catch (Exception e)
            {
                G.log("API call to " + url + " failed: " + e.Message);
                return false;
            }
            HandleCommands();
            return true;
        }

        protected virtual void HandleCommands()
        {
            foreach (var e in Commands)
            {
                if (e.Name == "UpdateAvailableAt")
                    HandleElementUpdateAvailableAt(e);
            }
        }

        protected virtual void HandleElementUpdateAvailableAt(XElement xml)
        {
            G.log("Update available at " + xml.Value);
        }
    }
}
