/*
 * Holds one row of a test table as a plain class with an integer Id and a string Name, each backed
 * by a private field.
 */
namespace Model
{
    public class TableGo
    {
        /// <summary>
        /// 做测试的表
        /// </summary>
        public TableGo()
        {
        }
        private int id;
		private string name;
        public int Id
        {
            get { return id; }
            set { id = value; }
        }
        public string Name
        {
            get { return name; }
            set { name = value; }
        }
    }
}
