/*
 * Maps the bundled bus database for LINQ to SQL: four row classes, one per city table, each with
 * the columns Line, Cont and Number, and a DataContext with one Table field per city. Pages pick
 * the table by myBus.cityId and query it through this context, opened read-only from the app's
 * install folder.
 */
using System.Data.Linq;                 //添加引用
using System.Data.Linq.Mapping;         //添加引用

namespace CNBus
{
    /// <summary>
    /// With no Name given, the table name is the class name and each column name is the property
    /// name, so these must match the tables and columns in bus.sdf.
    /// </summary>
    [Table]//表示对应了一个数据表  
    public class shenzhen
    {
        private string _line;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Line
        {
            get { return _line; }
            set { _line = value; }
        }

        private string _cont;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Cont
        {
            get { return _cont; }
            set { _cont = value; }
        }

        /// <summary>
        /// Number is what LineSearch compares with the typed digits, while Line is the text shown
        /// as the view title.
        /// </summary>
        private int _number;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }

    [Table]//表示对应了一个数据表  
    public class guangzhou
    {
        private string _line;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Line
        {
            get { return _line; }
            set { _line = value; }
        }

        private string _cont;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Cont
        {
            get { return _cont; }
            set { _cont = value; }
        }

        private int _number;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }

    [Table]//表示对应了一个数据表  
    public class shanghai
    {
        private string _line;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Line
        {
            get { return _line; }
            set { _line = value; }
        }

        private string _cont;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Cont
        {
            get { return _cont; }
            set { _cont = value; }
        }

        private int _number;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }

    [Table]//表示对应了一个数据表  
    public class beijing
    {
        private string _line;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Line
        {
            get { return _line; }
            set { _line = value; }
        }

        private string _cont;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public string Cont
        {
            get { return _cont; }
            set { _cont = value; }
        }

        private int _number;
        [Column]
        //添加特性 Column 表示表中的一个字段(列)  
        public int Number
        {
            get { return _number; }
            set { _number = value; }
        }
    }

    /// <summary>
    /// DataContext fills the public Table fields when it is constructed, so they need no assignment
    /// here.
    /// </summary>
    public class busDB : DataContext//继承 DataContext 
    {
        /// <summary>
        /// appdata: refers to the app's install folder, which the app cannot write to; the
        /// read-only file mode lets the database be opened there.
        /// </summary>
        public const string ConnectionStr = "Data Source=appdata:/bus.sdf;File Mode = read only;";
        //表示数据表 构造函数的参数：connectionString表示指定的数据库连接字符串  
        public Table<shenzhen> shenzhen;
        public Table<guangzhou> guangzhou;
        public Table<shanghai> shanghai;
        public Table<beijing> beijing;
        /// <summary>
        /// PivotPage1 passes ConnectionStr.
        /// </summary>
        public busDB(string connectionString) : base(connectionString) { }
    }
}
