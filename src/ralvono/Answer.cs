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

        public bool IsCorrect()
        {
            return IsIncorrect() == false;
        }

        /// <summary>
        /// Only the exact string "0" counts as wrong; any other points value, null included, counts
        /// as correct.
        /// </summary>
        public bool IsIncorrect()
        {
            return "0".Equals(points);
        }

        public override string ToString()
        {
            return "[answer] points: " + points + " content: " + content;
        }

        /// <summary>
        /// Each view gets its own copy with state reset, so marking one view never touches the
        /// shared question data.
        /// </summary>
        internal Answer CopyForView(Sprite toy1, Sprite toy2)
        {
            return new Answer { question = question, id = id, ord = ord, content = content, points = points, state = State.untouched, toy1 = toy1, toy2 = toy2 };
        }

        internal Vector2 toysCount()
        {
            Vector2 r = new Vector2(0, 0);
            // content "3,4" gives 3 and 4 toys; content without a comma falls back to 2 and 2, and
            // non-numeric parts make int.Parse throw.
            int indexOfComma = content.IndexOf(",");

            if (indexOfComma >= 0)
            {
                r.x = int.Parse(content.Substring(0, indexOfComma));
                r.y = int.Parse(content.Substring(indexOfComma + 1));
            } else
            {
                r.x = 2;
                r.y = 2;
            }

            return r;
        }
    }
}
