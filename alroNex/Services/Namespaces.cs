// Namespaces that some files name in a using but that hold no type this app uses.
namespace alroNex.DataServices { }
namespace alroNex.iMartv1._0.Views { }
namespace alroNex.Helper { }
namespace alroNex.Utils { }
namespace alroNex.DBClasses { }
namespace alroNex.Models.ViewModels { }
namespace alroNex.Controls { }
namespace alroNex.PubSub { }
