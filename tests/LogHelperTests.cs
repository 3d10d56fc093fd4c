/*
 * Checks that each string extension helper wraps the text in the exact rich-text markup for a
 * named or hex color, a size, bold and italics.
 */
using Xunit;

namespace Tests
{
    public class LogHelperTests
    {
        [Fact]
        public void HelpersWrapTheTextInRichTextTags()
        {
            Assert.Equal("<color=green>text</color>", "text".Colored(Colors.green));
            Assert.Equal("<color=#00FFFFFF>text</color>", "text".Colored("#00FFFFFF"));
            Assert.Equal("<size=18>text</size>", "text".Sized(18));
            Assert.Equal("<b>text</b>", "text".Bold());
            Assert.Equal("<i>text</i>", "text".Italics());
        }
    }
}
