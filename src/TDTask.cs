/*
 * Holds one task row: an integer Id and RewardValue stored as EInt, and string Title, Desc,
 * Handler and TaskGoal. A TDTask is created empty and filled by ReadRow, which reads only the
 * columns the reader reports for the current row and skips field numbers without a case.
 */
using System.Collections.Generic;
using Qarth;

namespace SydaTia.Game
{
    /// <summary>
    /// TDTask row data
    /// </summary>
    public class TDTask
    {
        /// <summary>
        /// Id defaults to (EInt)0 when the row has no Id column.
        /// </summary>
        private EInt m_Id = (EInt)0;
        private string m_Title;
        private string m_Desc;
        private string m_Handler;
        private string m_TaskGoal;
        /// <summary>
        /// Starts at (EInt)0, so a row without a RewardValue column reports a reward of 0.
        /// </summary>
        private EInt m_RewardValue = (EInt)0;
        public TDTask() { }
        public void Reset()
        {
        }
        public int id
        {
            get { return m_Id;}
        }
        public string title
        {
            get { return m_Title;}
        }
        public string desc
        {
            get { return m_Desc;}
        }
        public string handler
        {
            get { return m_Handler;}
        }
        public string taskGoal
        {
            get { return m_TaskGoal;}
        }
        public int rewardValue
        {
            get { return m_RewardValue;}
        }
        public void ReadRow(DataStreamReader dataR, int[] filedIndex)
        {
            int fieldIndexOnLine = 0;
            // fieldIndexOnLine is a position in the row, while filedIndex[fieldIndexOnLine] is the
            // field number the switch uses.
            while ((fieldIndexOnLine = dataR.MoreFieldOnRow()) != -1)
            {
                switch (filedIndex[fieldIndexOnLine])
                {
                    case 0:
                        m_Id = (EInt)dataR.ReadInt();
                        break;
                    case 1:
                        m_Title = dataR.ReadString();
                        break;
                    case 2:
                        m_Desc = dataR.ReadString();
                        break;
                    case 3:
                        m_Handler = dataR.ReadString();
                        break;
                    case 4:
                        m_TaskGoal = dataR.ReadString();
                        break;
                    case 5:
                        m_RewardValue = (EInt)dataR.ReadInt();
                        break;
                    default:
                        break;
                }
            }
        }

        public static Dictionary<string, int> GetFieldHeadIndex()
        {
            // Field numbers 0 to 5 here must keep matching the case labels in ReadRow; the
            // capacity 6 equals the entries added.
            Dictionary<string, int> result = new Dictionary<string, int>(6);
                        result.Add("Id", 0);
                        result.Add("Title", 1);
                        result.Add("Desc", 2);
                        result.Add("Handler", 3);
                        result.Add("TaskGoal", 4);
                        result.Add("RewardValue", 5);
            return result;
        }
    }
}
