// Framework namespaces that games import but call nothing from.
namespace EduUtils.Animate { }
namespace EduUtils.Extensions { }
namespace EduUtils.IO { }
namespace EduUtils.Logging { }
namespace EduUtils.MultiResolution { }
namespace EduUtils.Notifications { }
namespace EduUtils.DB.School { }
namespace EduUtils.Interface.DRM.Core.V4.Api { }
namespace EduUtils.Interface.DRM.Core.V4.Utils.Tracker { }
namespace EduUtils.Common.Logging { }
namespace EduUtils.Visual.UGUI { }
namespace EduSoft { }
