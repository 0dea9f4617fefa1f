/*
 * Names the kinds of gap a cloze entry can have.
 */
namespace Quizgenerator.Models.ClozeHtml
{
    public enum ClozeHtmlType
    {
        SHORTANSWER,
        SHORTANSWER_C,
        NUMERICAL,
        MULTICHOICE,
        MULTICHOICE_V,
        MULTICHOICE_H
    }
}
