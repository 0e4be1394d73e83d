// SHELL: declarations only, to be replaced by the real code.
namespace BrimeDex
{
    public class BrimeDexCharts
    {
        public class GraphDataToExport { }
        public class chart_area_params { }
        public class chart_serie_params { }
    }
}
