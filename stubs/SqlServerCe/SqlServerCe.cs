// SHELL: declarations only, to be replaced by the real code.
namespace System.Data.SqlServerCe
{
    public class SqlCeCommand { }
    public class SqlCeConnection { }
    public class SqlCeDataAdapter { }
    public class SqlCeDataReader { }
    public class SqlCeError { }
    public class SqlCeErrorCollection { }
    public class SqlCeException : System.Exception { }
    public class SqlCeParameter { }
    public class SqlCeParameterCollection { }
}
