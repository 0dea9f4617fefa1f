/*
 * Strips markup in one pass by copying each character that lies outside angle brackets into a
 * buffer the size of the input, so "a<b>c" gives "ac".
 */
namespace Quizgenerator.Utilities
{
    public static class HtmlRemoval
    {
        /// <summary>
        /// Removes every tag, from '&lt;' to the next '&gt;', and keeps the text between them.
        /// </summary>
        public static string StripTagsCharArray(string source)
        {
            // The output never holds more characters than the input, so this buffer cannot
            // overflow.
            var array = new char[source.Length];
            var arrayIndex = 0;
            var inside = false;

            foreach (var letter in source)
            {
                // The brackets themselves are dropped, nesting is not counted, and an unclosed '<'
                // drops all text after it.
                if (letter == '<')
                {
                    inside = true;
                    continue;
                }
                if (letter == '>')
                {
                    inside = false;
                    continue;
                }
                if (!inside)
                {
                    array[arrayIndex] = letter;
                    arrayIndex++;
                }
            }
            return new string(array, 0, arrayIndex);
        }
    }
}
