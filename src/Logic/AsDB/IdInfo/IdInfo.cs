/*
 * Holds an ID, a name and a list of alarm type IDs, all fixed at construction. The list is the
 * caller's own instance, stored and returned by reference, so a change made through either side is
 * seen by both.
 */
using System.Collections.Generic;

namespace Lorvolin.Bus.Asx.Logic.AsDB
{
    public class IdInfo
    {

        private int _id;
        private string _name;
        private List<int> _alarmTypeIdList;

        public int Id { get { return _id; } }

        public string Name { get { return _name; } }

        public List<int> AlarmTypeIdList { get { return _alarmTypeIdList; } }

        /// <param name="id"></param>
        /// <param name="name"></param>
        /// <param name="alarmTypeIdList"></param>
        public IdInfo(int id, string name, List<int> alarmTypeIdList)
        {
            _id = id;
            _name = name;
            _alarmTypeIdList = alarmTypeIdList;
        }
    }
}
