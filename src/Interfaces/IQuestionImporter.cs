/*
 * Contract for loading the questions stored at a path, asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Interfaces
{
    public interface IQuestionImporter
    {
        Task<IEnumerable<Question>> LoadAsync(string path);
    }
}
