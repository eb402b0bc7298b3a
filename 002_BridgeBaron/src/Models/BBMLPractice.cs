/*
 * A BBMLQuiz subclass that only adds a Rows count, kept in a private backing field with a plain
 * getter and setter.
 */
using BridgeBaron.BBML;

namespace BridgeBaron.Models
{
    public class BBMLPractice : BBMLQuiz
    {
        #region Properties

        private int rows;

        public int Rows
        {
            get { return rows; }
            set { rows = value; }
        }

        #endregion

        #region Constructors #########################################################

        public BBMLPractice()
        {
        }

        #endregion
    }
}
