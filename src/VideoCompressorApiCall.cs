/*
 * Extends the base API call: each command element named ChangeApiKeyTo goes to a handler that logs
 * only when its text is non-blank, every call adds the application title as an extra parameter,
 * and update-available elements get an empty override in place of the base handling.
 */
using AbApi;
using System.Xml.Linq;
using AbSettings;

namespace VideoCompressor
{
    class VideoCompressorApiCall:AbApiCall
    {
        protected override  void HandleCommands()
        {
            foreach (var e in Commands)
            {
                if (e.Name == "ChangeApiKeyTo")
                {
                    HandleElementChangeApiKeyTo(e);
                }
            }

            // The custom commands are handled first, then the base processes the whole list.
            base.HandleCommands();
        }

        
        protected virtual void HandleElementChangeApiKeyTo(XElement xml)
        {
            if(xml == null) return;
            var value = xml.Value;
            if (!string.IsNullOrWhiteSpace(value))
            {
                G.log("Replacing key ");
                G.log("Key replaced with ");

            }
        }



        public override void AddDefaultCallParameters()
        {
            base.AddDefaultCallParameters();
            data.Add("strangeKey", G.S.ApplicationTitle);
        }

        protected override void HandleElementUpdateAvailableAt(XElement xml)
        {
        }
    }
}
