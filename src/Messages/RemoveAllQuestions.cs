/*
 * Has no members, so an instance carries no data beyond its type.
 */
namespace Quizgenerator.Messages
{
    public class RemoveAllQuestions 
    {
    }
}
