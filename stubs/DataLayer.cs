// Stand-in for the data layer: objects come from <class>.csv in bin/.
using System;
using System.Data;
using System.IO;
using System.Linq;

namespace update4u.SPS.DataLayer
{
    public static class SPSDataEngineSchemaReader
    {
        public static Guid ClassGetIDFromName(string name)
        {
            return new Guid(name.GetHashCode(), 0, 0, new byte[8]);
        }
    }

    public static class FragmentRequestBase
    {
        public static DataTable SimpleLoad(Guid classId, string columns, string condition)
        {
            var lines = File.ReadAllLines(Directory.GetFiles(AppDomain.CurrentDomain.RelativeSearchPath ?? AppDomain.CurrentDomain.BaseDirectory, "*.csv")
                .First(f => SPSDataEngineSchemaReader.ClassGetIDFromName(Path.GetFileNameWithoutExtension(f)) == classId));
            var objects = new DataTable();
            Array.ForEach(lines[0].Split(','), c => objects.Columns.Add(c));
            Array.ForEach(lines.Skip(1).ToArray(), l => objects.Rows.Add(l.Split(',')));
            var fields = columns.Split(',').Select(f => f.Split("[] ".ToCharArray(), StringSplitOptions.RemoveEmptyEntries)).ToArray();
            var result = new DataTable();
            Array.ForEach(fields, f => result.Columns.Add(f.Last(), f[0] == "Expression-ObjectID" ? typeof(Guid) : typeof(string)));
            Array.ForEach(objects.Select(condition), r => result.Rows.Add(fields.Select(f => r[f[0]]).ToArray()));
            return result;
        }
    }
}

namespace Matrix42.Common
{
    public static class AsqlHelper
    {
        public static string BuildInCondition(string column, Guid[] ids)
        {
            return column + " IN ('" + string.Join("', '", ids) + "')";
        }
    }
}
