namespace Lib_Shared_DCI
{
    public class ExcuteSql
    {
        public void excuteSql(string sql)
        {
        }
    }
}
