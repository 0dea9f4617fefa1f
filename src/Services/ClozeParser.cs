/*
 * Parses one cloze field of the form {grade:type:entries} into a ClozeHtml with its entries. Parse
 * strips the braces, then takes the grade and type off the front through TextBefore, which returns
 * the text before a separator and shortens the string by reference. Escaped separators in the rest
 * are swapped for numeric keys, and the text is split on ~ into entries. Each entry's fields are
 * consumed in order, and the keys are turned back afterwards. The key table and counter live on
 * the instance and grow across calls.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using Quizgenerator.Models.ClozeHtml;

namespace Quizgenerator.Services
{
  public class ClozeParser
  {
    /// <summary>
    /// Maps each numeric key to the escape sequence it replaced; Resubstitute walks every pair
    /// recorded so far.
    /// </summary>
    private readonly Dictionary<string, string> substitutions = new Dictionary<string, string>();
    /// <summary>
    /// These escapes would otherwise act as separators, so they are hidden before splitting on ~
    /// and restored by Resubstitute.
    /// </summary>
    private List<string> controlChars = new List<string> {@"\~", @"\#", @"\:", @"\%"};

    public static readonly Dictionary<string, string> Escaping = new Dictionary<string, string>
      {
        {@"\~", "~"},
        {@"\#", "#"},
        {@"\}", "}"},
        {@"\/", "/"},
        {@"\\", @"\"},
        {@"\""", "\""}
      };
    /// <summary>
    /// Next candidate key, 16383 in decimal; keys are its decimal strings, and it only increases.
    /// </summary>
    private int counter = 0x3FFF;

    /// <summary>
    /// Example: {1:SHORTANSWER:=Paris#Right~%50%Lyon} gives grade 1, type SHORTANSWER and entries
    /// (100, Paris, feedback Right) and (50, Lyon). Entries are parsed before the type is checked.
    /// </summary>
    public ClozeHtml Parse(string data)
    {
      var cloze = new ClozeHtml();
      data = data.Substring(1, data.Length - 2);
      cloze.Grade = GetGrade(ref data);
      cloze.Type = GetType(ref data);
      var entries = GetEntries(ref data);
      foreach (var clozeEntry in entries)
      {
        cloze.Entries.Add(clozeEntry);    
      }      
      if (string.IsNullOrEmpty(cloze.Type))
        return null;
      return cloze;
    }
   
    /// <summary>
    /// A missing separator returns an empty string and leaves data untouched. Otherwise data is
    /// advanced past exactly one character after the match.
    /// </summary>
    public string TextBefore(ref string data, string separator)
    {
      var index = data.IndexOf(separator);
      if (index < 0)
        return "";
      var text = data.Substring(0, index);
      data = data.Substring(index + 1);
      return text;
    }

    public int GetGrade(ref string data)
    {
      // Without a ':' TextBefore returns an empty string and int.Parse throws.
      return int.Parse(TextBefore(ref data, ":"));
    }

    public string GetType(ref string data)
    {
      return TextBefore(ref data, ":");
    }

    public List<ClozeHtmlEntry> GetEntries(ref string data)
    {
      data = ReplaceEscapeSequences(data);
      var entryData = data.Split('~');

      var entries = new List<ClozeHtmlEntry>();
      foreach (var d in entryData)
      {       
        entries.Add(GetEntry(d));  
      }

      return entries;
    }

    /// <summary>
    /// Example: a\#b becomes a16384b, since \~ takes 16383 first. A key is recorded for every
    /// control escape, even one that does not occur.
    /// </summary>
    public string ReplaceEscapeSequences(string data)
    {      
      foreach (var controlChar in controlChars)
      {
        string key = GetSubstitutionKey(data);
        data = data.Replace(controlChar, key);
        // Dictionary.Add throws on a duplicate key. GetSubstitutionKey avoids this by skipping keys
        // that are already present.
        substitutions.Add(key, controlChar);
      }
      return data;
    }

    public string GetSubstitutionKey(string data)
    {
      var newKey = counter.ToString() ;
      while (data.Contains(newKey) || substitutions.ContainsKey(newKey))
      {
        counter++;
        newKey = counter.ToString();        
      }
      return newKey;
    }
    
    /// <summary>
    /// Order matters: each step consumes a prefix of data, and GetEntryAnswer puts back the ':' or
    /// '#' that the later steps look for. Example: 3.14:0.01#Close gives fraction 0, answer 3.14,
    /// tolerance 0.01 and feedback Close.
    /// </summary>
    public ClozeHtmlEntry GetEntry(string data)
    {    
      var entry = new ClozeHtmlEntry();
      entry.Fraction = GetEntryFraction(ref data);
      entry.Answer = GetEntryAnswer(ref data);
      entry.Tolerance = GetEntryTolerance(ref data);
      entry.Feedback = GetEntryFeedback(ref data);
      Resubstitute(entry);

      return entry;
    }

    /// <summary>
    /// Keys first turn back into their escape sequences, then Escaping turns the listed sequences
    /// into plain characters, so a16384b ends as a#b.
    /// </summary>
    public void Resubstitute(ClozeHtmlEntry entry)
    {
      foreach (var sub in substitutions)
      {
        entry.Answer = entry.Answer.Replace(sub.Key, sub.Value);
        entry.Feedback = entry.Feedback.Replace(sub.Key, sub.Value);
        entry.Tolerance = entry.Tolerance.Replace(sub.Key, sub.Value);
      }

      foreach (var sub in Escaping)
      {
        entry.Answer = entry.Answer.Replace(sub.Key, sub.Value);
        entry.Feedback = entry.Feedback.Replace(sub.Key, sub.Value);
        entry.Tolerance = entry.Tolerance.Replace(sub.Key, sub.Value);        
      }          
    }

    public int GetEntryFraction(ref string data)
    {
      // The form %50%answer gives 50. = gives 100, and no prefix gives 0. A percentage with
      // decimals, such as %33.33333%, is rounded to a whole one. A non-numeric percentage throws.
      if (data.StartsWith("%"))
      {
        data = data.Substring(1);
        return (int)Math.Round(decimal.Parse(TextBefore(ref data, "%"), CultureInfo.InvariantCulture));
      }
      if (data.StartsWith("="))
      {
        data = data.Substring(1);
        return 100;
      }
      return 0;
    }

    public string GetEntryAnswer(ref string data)
    {
      // A colon after the '#' belongs to the feedback, not to a tolerance.
      var index = data.IndexOf(':');
      string result = "";
      if (index >= 0 && (data.IndexOf('#') < 0 || index < data.IndexOf('#')))
      {
        result = TextBefore(ref data, ":");
        data = ":" + data;
      }
      else
      {
        index = data.IndexOf('#');
        if (index >= 0)
        {
          result = TextBefore(ref data, "#");
          data = "#" + data;
        }
        else
        {
          result = data;
          data = "";
        }
      }

      return result;
    }

    public string GetEntryTolerance(ref string data)
    {
      if (!data.StartsWith(":"))
        return "";
      data = data.Substring(1);
      var index = data.IndexOf('#');
      if (index >= 0)
      {
        var tolerance = TextBefore(ref data, "#");
        data = "#" + data;
        return tolerance;
      }
      var result = data;
      data = "";
      return result;
    }

    /// <summary>
    /// Everything after the first '#' is feedback, including any further '#'.
    /// </summary>
    public string GetEntryFeedback(ref string data)
    {
      if (!data.StartsWith("#"))
        return "";
      data = data.Substring(1);
      var result = data;
      data = "";
      return result;
    }

  }
}
