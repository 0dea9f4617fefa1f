/*
 * Builds a registry of question classes once, keyed by the name in their QuestionTypeAttribute,
 * and creates instances from Moodle XML questions by that name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Quizgenerator.Attributes;
using Quizgenerator.Interfaces;
using Quizgenerator.Models.MoodleXml;
using Quizgenerator.Models.Question;

namespace Quizgenerator.Services
{
    public class QuestionFactory : IQuestionFactory
    {
        private static readonly Dictionary<string, Type> QuestionTypes = new Dictionary<string, Type>();
        
        static QuestionFactory()
        {
            // Every concrete Question subclass in this assembly must carry the attribute directly,
            // as the first attribute is read unchecked and inherited ones are not searched;
            // duplicate names make ToDictionary throw.
            var questions =
                Assembly.GetExecutingAssembly()
                    .GetTypes()
                    .Where(type => typeof(Question).IsAssignableFrom(type))
                    .Where(type => !type.IsAbstract && !type.IsInterface)
                    .Select(type => new { type, attributes = type.GetCustomAttributes(typeof(QuestionTypeAttribute), false) })
                    .Select(a => new { a, attribute = a.attributes[0] as QuestionTypeAttribute })
                    .Select(p => new { p.a.type, p.attribute.Name });

            QuestionTypes = questions.ToDictionary(p => p.Name, p => p.type);
        }

        public Question CreateInstanceById(string type, XmlQuestion q)
        {
            // Throws for an unknown name, so callers check HasType first; the chosen class needs a
            // constructor taking an XmlQuestion.
            var questionType = QuestionTypes[type];
            return Activator.CreateInstance(questionType, q) as Question;
        }

        public bool HasType(string type)
        {
            return QuestionTypes.ContainsKey(type);
        }
    }
}
