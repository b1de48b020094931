using System.Windows;

namespace GT_Clone
{
    public partial class App : Application
    {
    }
}
