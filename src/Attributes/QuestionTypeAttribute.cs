/*
 * Marks a Question class with the name its Moodle XML type uses and the path of its icon image.
 */
using System;

namespace Quizgenerator.Attributes
{
    [AttributeUsage(AttributeTargets.Class)]
    public class QuestionTypeAttribute : Attribute
    {
        public string Name { get; private set; }

        public string IconPath { get; private set; }

        public QuestionTypeAttribute(string type, string image)
        {
            Name = type;
            IconPath = image;
        }
    }
}
