/*
 * Adapts a TPostprocessor's arc settings to the IInpPostprocessor interface, reading
 * fPost.Settings.Arcs on every access so that later changes to the settings show through.
 */
using PritaRex.SCPostprocessor;
using PritaRex.STInpCLDataInterface;

namespace PritaRex.InpCore
{
public class TPostprocessorInfo : IInpPostprocessor
{
  private TPostprocessor fPost;

  public TPostprocessorInfo(TPostprocessor Post)
  {
    fPost = Post;
  }
  public TPostprocessor Post { get { return fPost; } }
    
  public bool DivideCirclesInHalf
    { get
    {  return fPost.Settings.Arcs.BreakMode == ArcBreakMode.ByHalf;
    }
   }

  public bool DivideCirclesIntoQuarters
   { get
   {
     return fPost.Settings.Arcs.BreakMode == ArcBreakMode.ByQuarter;
   }
   }

  public double LinearApproxPrec
    { get
    { return fPost.Settings.Arcs.Tolerance;
    }
  } 
  /// <summary>
  /// Reports the tolerance as set in every case.
  /// </summary>
  public bool LinearApproxPrecSet
  { get 
    { return true;
    }
    }
  public double MaxCirclesRaius
    { get
    { return fPost.Settings.Arcs.MaxRadius;
    }
}
  /// <summary>
  /// Circles are supported unless the break mode is NotBreak, and helices are supported unless
  /// BreakHelix is set.
  /// </summary>
  public bool SupportCircles
    { get
    { return fPost.Settings.Arcs.BreakMode != ArcBreakMode.NotBreak;
    }
  }
  public bool SupportHelix
    { get
    { return !fPost.Settings.Arcs.BreakHelix;
    }
}

  public string TranslateCommentString(string CLDataS)
  {
    // Comment text is passed through without any translation.
    return CLDataS;
  }

  }
}
