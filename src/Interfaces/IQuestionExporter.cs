/*
 * Contract for writing questions to a file path under a category.
 */
using System.Collections.Generic;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Interfaces
{
    public interface IQuestionExporter
    {
        void Save(IEnumerable<Question> questions, string path, string category);
    }
}
