/*
 * Pairs an integer ID with a name, stored without checks.
 */
namespace IslamicPrayerTimes.ProjectClass
{
    public class IDName
    {
        private int id;
        public int ID { get { return id; } set { id = value; } }

        private string name;
        public string Name { get { return name; } set { name = value; } }
    }
}
