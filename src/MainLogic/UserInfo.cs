/*
 * Base user record: ID, icon, name, gold, level and default hero. Fields are protected so
 * subclasses can fill them, and only the default hero can be set from outside. Icon and name start
 * as empty strings, not null.
 */
using UnityEngine;
namespace MainLogic
{
    public class UserInfo : IObject
    {
        protected int m_id;
        protected string m_icon=string.Empty;
        protected string m_name=string.Empty;
        protected long m_gold;
        protected int m_level;
        protected int m_defaultHeroID;

        public UserInfo() : base()
        {

        }

        public int id
        {
            get { return m_id; }
        }
        public string icon
        {
            get { return m_icon; }
        }
        public string name
        {
            get { return m_name; }
        }
        public long gold
        {
            get { return m_gold; }
        }
        public int level
        {
            get { return m_level; }
        }
        public int defaultHeroID
        {
            get { return m_defaultHeroID; }
            set { m_defaultHeroID = value; }
        }
    }
}
