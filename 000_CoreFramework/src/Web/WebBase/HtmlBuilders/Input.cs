using System.Collections.Generic;
using System.Text;
using System.Web;

namespace Core.Web.WebBase.HtmlBuilders
{
    /// <summary>
    /// Builds an input element: a plain text input by default, a numeric input, a text area, or a
    /// text area turned into an HTML editor.
    /// </summary>
    public class Input : IHtml
    {
        private readonly List<string> classes = new List<string> { "form-control" };
        private string type = "text";
        private bool textArea;
        private int cols;
        private int rows;

        /// <summary>
        /// An input that takes numbers only.
        /// </summary>
        public Input IsNumeric()
        {
            textArea = false;
            type = "number";
            classes.Add("numeric");
            return this;
        }

        /// <summary>
        /// A text area of the given width (columns) and height (rows).
        /// </summary>
        public Input TypeTextArea(int cols, int rows)
        {
            textArea = true;
            this.cols = cols;
            this.rows = rows;
            return this;
        }

        /// <summary>
        /// A text area of the given size that the page turns into an HTML editor.
        /// </summary>
        public Input TypeEditor(int cols, int rows)
        {
            TypeTextArea(cols, rows);
            classes.Add("editor");
            return this;
        }

        public string ToHtml()
        {
            var html = new StringBuilder();
            var css = HttpUtility.HtmlAttributeEncode(string.Join(" ", classes));
            if (textArea)
            {
                html.Append("<textarea class=\"").Append(css).Append('"')
                    .Append(" cols=\"").Append(cols).Append('"')
                    .Append(" rows=\"").Append(rows).Append("\"></textarea>");
            }
            else
            {
                html.Append("<input type=\"").Append(type).Append("\" class=\"").Append(css).Append("\" />");
            }

            return html.ToString();
        }
    }
}
