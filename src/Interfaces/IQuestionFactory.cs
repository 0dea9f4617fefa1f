/*
 * Contract for checking a question type name and building a Question from XmlQuestion.
 */
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Interfaces
{
    public interface IQuestionFactory
    {
        Question CreateInstanceById(string type, XmlQuestion q);
        bool HasType(string type);
    }
}
