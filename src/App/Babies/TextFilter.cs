/*
 * Loads ban words and name parts from text assets under Resources/Settings the first time any
 * method needs them. The random surname and given name are drawn uniformly from the loaded arrays
 * with one shared System.Random; empty arrays give empty strings. Ban-word checks are plain
 * substring matches, and filtering replaces each word with the same number of asterisks.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace App.Babies
{
    /// 屏蔽字过滤和随机取名.
    /// Resources/Settings/BanWords: 每行一个屏蔽字; Resources/Settings/RandomName: 第一行姓, 第二行名, 逗号分隔
    public class TextFilter
    {
        static List<string> banWords;
        static string[] firstNames = new string[0];
        static string[] lastNames = new string[0];
        static System.Random rnd = new System.Random();

        public static void Init()
        {
            // banWords also serves as the loaded flag. A missing file still leaves it as an empty
            // list, so loading never runs twice.
            if (banWords != null)
            {
                return;
            }
            banWords = new List<string>();
            foreach (string line in Lines("BanWords"))
            {
                banWords.Add(line);
            }
            string[] names = Lines("RandomName");
            // With fewer than two lines, both name arrays stay empty.
            if (names.Length >= 2)
            {
                firstNames = names[0].Split(',');
                lastNames = names[1].Split(',');
            }
        }

        static string[] Lines(string file)
        {
            UnityEngine.Object text = Resources.Load("Settings/" + file);
            if (text == null)
            {
                return new string[0];
            }
            // Splitting on both CR and LF with empty entries removed handles CRLF files and blank
            // lines.
            return text.ToString().Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries);
        }

        // 随机姓
        public static string A()
        {
            Init();
            return firstNames.Length == 0 ? string.Empty : firstNames[rnd.Next(firstNames.Length)];
        }

        // 随机名
        public static string a()
        {
            Init();
            return lastNames.Length == 0 ? string.Empty : lastNames[rnd.Next(lastNames.Length)];
        }

        // 是否含屏蔽字
        public static bool A(string text)
        {
            Init();
            // string.Contains is an ordinal, case-sensitive match.
            return banWords.Exists(w => text.Contains(w));
        }

        // 屏蔽字替换成 *
        public static string a(string text)
        {
            Init();
            foreach (string w in banWords)
            {
                // Words are applied in file order; for example, "abc" with the ban word "b"
                // becomes "a*c". Later words also see the asterisks left by earlier replacements.
                text = text.Replace(w, new string('*', w.Length));
            }
            return text;
        }

        public static string Filter(string text)
        {
            return a(text);
        }
    }
}
