/*
 * Holds one answer to a question: its text, a points string that alone decides correctness, and
 * its click state, plus toy sprites that are set on copies made for display.
 */
using UnityEngine;

namespace ralvono
{
    public class Answer
    {
        public enum State { untouched, correct, incorrect, empty }

        public Question question;
        public string id;
        public string ord;
        public string content;
        public string points;
        public State state;

        public Sprite toy1;
        public Sprite toy2;

        /// <summary>
        /// Any points value other than "0", including null, counts as correct.
        /// </summary>
        public bool IsCorrect()
        {
            return IsIncorrect() == false;
        }

        public bool IsIncorrect()
        {
            return "0".Equals(points);
        }

        public override string ToString()
        {
            return "[answer] points: " + points + " content: " + content;
        }

        /// <summary>
        /// Each copy starts untouched, so earlier clicks do not carry over.
        /// </summary>
        internal Answer CopyForView(Sprite toy1, Sprite toy2)
        {
            return new Answer { question = question, id = id, ord = ord, content = content, points = points, state = State.untouched, toy1 = toy1, toy2 = toy2 };
        }

        /// <summary>
        /// Reads "x,y" counts from content, so "3,4" gives (3,4); without a comma it gives (2,2),
        /// and non-numeric parts make int.Parse throw a FormatException.
        /// </summary>
        internal Vector2 toysCount()
        {
            Vector2 counts = new Vector2(0, 0);
            int indexOfComma = content.IndexOf(",");

            if (indexOfComma >= 0)
            {
                counts.x = int.Parse(content.Substring(0, indexOfComma));
                counts.y = int.Parse(content.Substring(indexOfComma + 1));
            } else
            {
                counts.x = 2;
                counts.y = 2;
            }

            return counts;
        }
    }
}
