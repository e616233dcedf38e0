using System;
using Amyuni.PDFCreator;

namespace allaVio.net
{
    /// <summary>
    /// A field's text moved onto annex pages at the end of the document. Annexures sort by
    /// Order, the place of their source field in the document.
    /// </summary>
    public class Annexure : IComparable<Annexure>
    {
        public Annexure(IacObject source)
        {
            Source = source;
            Title = "";
            Content = "";
            TitleFormat = new TextFormat();
            ContentFormat = new TextFormat();
        }

        public IacObject Source { get; private set; }
        public string Title { get; set; }
        public string Content { get; set; }
        public int Order { get; set; }
        public int PageCount { get; set; }
        public TextFormat TitleFormat { get; private set; }
        public TextFormat ContentFormat { get; private set; }

        public int CompareTo(Annexure other)
        {
            return Order.CompareTo(other.Order);
        }
    }
}
