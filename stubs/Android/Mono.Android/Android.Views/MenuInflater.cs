// Stand-in for Mono.Android: Android.Views.MenuInflater, fills a menu from Resources/menu/<name>.xml.
using Android.Content;
using System.Linq;
using Android.StandIn;

namespace Android.Views
{
    public partial class MenuInflater : Java.Lang.Object
    {
        public MenuInflater(Context context)
        {
        }

        public void Inflate(int menuRes, IMenu menu)
        {
            var target = (Menu)menu;
            foreach (var e in ResourceTable.LoadXml("menu", menuRes).Descendants("item"))
            {
                var item = target.Add(ResourceTable.Id((string)e.Attribute(ResourceTable.AndroidNs + "id")), ResourceTable.Resolve((string)e.Attribute(ResourceTable.AndroidNs + "title")));
                item.SetVisible((string)e.Attribute(ResourceTable.AndroidNs + "visible") != "false");
                item.SetEnabled((string)e.Attribute(ResourceTable.AndroidNs + "enabled") != "false");
                item.ShowsAsAction = e.Attributes().Any(a => a.Name.LocalName == "showAsAction" && (a.Value.Contains("always") || a.Value.Contains("ifRoom")));
            }
        }
    }
}
