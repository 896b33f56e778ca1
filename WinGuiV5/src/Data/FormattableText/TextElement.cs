namespace WinGuiV5.Data.FormattableText
{
    /// <summary>
    /// One piece of a row text that a view shows in sequence with the others.
    /// </summary>
    public abstract class TextElement
    {
        protected TextElement(string text)
        {
            Text = text;
        }

        public string Text { get; }
    }

    /// <summary>
    /// Text that is shown as it is.
    /// </summary>
    public class PlainTextElement : TextElement
    {
        public PlainTextElement(string text) : base(text)
        {
        }
    }

    /// <summary>
    /// Text that carries colour markup such as "[c=ZenlavoBlue]…[/c]" (see ParamTextBlock).
    /// </summary>
    public class FormattableTextElement : TextElement
    {
        public FormattableTextElement(string text) : base(text)
        {
        }
    }
}
