using Xamarin.Forms;

namespace ObraLix.Models
{
    /// <summary>
    /// One coloured tile of a card: a title over a main and a secondary text.
    /// </summary>
    public class Banner
    {
        public string Title { get; set; }
        public string RightText { get; set; }
        public string LeftText { get; set; }
        public Color Color { get; set; }
    }
}
