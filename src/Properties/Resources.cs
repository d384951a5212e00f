namespace allanor.Properties
{
    using System.Drawing;

    /// <summary>
    /// The site icons of the item tree. The artwork is not part of this source, so each icon is a
    /// blank 16×16 placeholder.
    /// </summary>
    internal static class Resources
    {
        internal static Image itemfile { get { return new Bitmap(16, 16); } }
        internal static Image itemty { get { return new Bitmap(16, 16); } }
        internal static Image itemtmall { get { return new Bitmap(16, 16); } }
        internal static Image itemtaobao { get { return new Bitmap(16, 16); } }
        internal static Image item1688 { get { return new Bitmap(16, 16); } }
        internal static Image itemexpress { get { return new Bitmap(16, 16); } }
        internal static Image itemamazon { get { return new Bitmap(16, 16); } }
        internal static Image itemjd { get { return new Bitmap(16, 16); } }
    }
}
