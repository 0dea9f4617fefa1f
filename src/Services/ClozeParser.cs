using System;
using System.Collections.Generic;
using System.Globalization;
using Quizgenerator.Models.ClozeHtml;

namespace Quizgenerator.Services
{
  /// <summary>
  /// Parses one gap-fill field such as {1:SHORTANSWER:=a#ok~%50%b:0.1#half}. Escaped control
  /// characters are swapped for unused number tokens before splitting. The substitution state is
  /// per instance, so use one parser per field.
  /// </summary>
  public class ClozeParser
  {
    private readonly Dictionary<string, string> substitutions = new Dictionary<string, string>();
    /// <summary>
    /// These escapes would otherwise act as separators, so they are hidden before splitting on ~
    /// and restored by Resubstitut.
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
    /// Tokens start at 16383 and count upward, skipping any that occur in the text or are already
    /// in use.
    /// </summary>
    private int counter = 0x3FFF;

    public ClozeHtml Parse(string data)
    {
      var tmp = new ClozeHtml();
      // Removes the enclosing braces. The input must be at least two characters long.
      data = data.Substring(1, data.Length - 2);
      tmp.Grade = GetGrade(ref data);
      tmp.Type = GetType(ref data);
      var entries = GetEntries(ref data);
      foreach (var clozeEntry in entries)
      {
        tmp.Entries.Add(clozeEntry);    
      }      
      // A missing type, meaning no second colon, gives null. An unparsable grade throws earlier in
      // GetGrade.
      if (string.IsNullOrEmpty(tmp.Type))
        return null;
      return tmp;
    }
   
    /// <summary>
    /// Returns the text before the first separator and leaves the rest after it. If the separator
    /// is missing, it returns empty and leaves the data unchanged.
    /// </summary>
    public string Text(ref string data, string separator)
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
      return int.Parse(Text(ref data, ":"));
    }

    public string GetType(ref string data)
    {
      return Text(ref data, ":");
    }

    public List<ClozeHtmlEntry> GetEntries(ref string data)
    {
      data = RelaceEscapeSequence(data);
      var entryData = data.Split('~');

      var entries = new List<ClozeHtmlEntry>();
      foreach (var d in entryData)
      {       
        entries.Add(GetEntry(d));  
      }

      return entries;
    }

    public string RelaceEscapeSequence(string data)
    {      
      foreach (var controlChar in controlChars)
      {
        string key = GetSub(data);
        string value = controlChar;
        data = data.Replace(value, key);
        // Dictionary.Add throws on a duplicate key. GetSub avoids this by skipping keys that are
        // already present.
        substitutions.Add(key, value);
      }
      return data;
    }

    public string GetSub(string data)
    {
      var newKey = counter.ToString() ;
      while (data.Contains(newKey) || substitutions.ContainsKey(newKey))
      {
        counter++;
        newKey = counter.ToString();        
      }
      return newKey;
    }
    
    public ClozeHtmlEntry GetEntry(string data)
    {    
      var tmp = new ClozeHtmlEntry();
      // The order matters because each step consumes a prefix: fraction, then answer up to : or #,
      // then :tolerance, then #feedback.
      tmp.Fraction = GetEntryFraction(ref data);
      tmp.Answer = GetEntryAnswer(ref data);
      tmp.Tolerance = GetEntryTolerance(ref data);
      tmp.Feedback = GetEntryFeedback(ref data);
      Resubstitut(tmp);

      return tmp;
    }

    public void Resubstitut(ClozeHtmlEntry entry)
    {
      foreach (var keyValuePair in substitutions)
      {
        var sub = keyValuePair;
        entry.Answer = entry.Answer.Replace(sub.Key, sub.Value);
        entry.Feedback = entry.Feedback.Replace(sub.Key, sub.Value);
        entry.Tolerance = entry.Tolerance.Replace(sub.Key, sub.Value);
      }

      // Escaped text is restored only after splitting. A token that reappears inside the restored
      // text is not replaced again.
      foreach (var keyValuePair in Escaping)
      {
        var sub = keyValuePair;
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
        return (int)Math.Round(decimal.Parse(Text(ref data, "%"), CultureInfo.InvariantCulture));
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
        result = Text(ref data, ":");
        data = ":" + data;
      }
      else
      {
        index = data.IndexOf('#');
        if (index >= 0)
        {
          result = Text(ref data, "#");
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
        var tolerance = Text(ref data, "#");
        data = "#" + data;
        return tolerance;
      }
      var result = data;
      data = "";
      return result;
    }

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
