/*
 * Describes a mechanism in the server library and tracks three cache records for it: the
 * downloaded file, the preview image and the parameter list. A record counts as outdated when it
 * cannot be loaded or when its IsOutDated check against this info's LastUpdate says so. Each
 * IsXLoaded getter reloads its record from storage on every read and stores it in the matching
 * field. The OutDated properties, CachedParameters and the Cache methods therefore read that
 * getter before they use the field.
 */
using System.Collections.Generic;

namespace Assets.Scripts.Controller.Context
{
  public class RemoteMechanismInfo : AbstractMechanismInfo
  {
    /// <summary>
    /// Record names passed to LoadCache and SaveCache to tell the three records apart.
    /// </summary>
    private readonly string SourcesCacheInfoName      = "sourcesCacheInfo";
    private readonly string PreviewImageCacheInfoName = "previewImageCacheInfo";
    private readonly string ParametersCacheInfoName   = "parametersCacheInfo";
    
    private RemoteMechanismInfoCache       SourcesCache;
    private RemoteMechanismInfoCache       PreviewImageCache;
    private ParametersCache                ParametersCache;

    public string CachedSerializedMechanismFn = "";

    public RemoteMechanismInfo()
    {
    }
    
    public bool IsSourcesCacheOutDated
    {
      get
      {
        if (!IsSourcesCacheLoaded)
          return true;
        
        return SourcesCache.IsOutDated(this.LastUpdate);
      }
    }
    
    public bool IsPreviewImageCacheOutDated
    {
      get
      {
        if (!IsPreviewImageCacheLoaded)
          return true;
        
        return PreviewImageCache.IsOutDated(this.LastUpdate);
      }
    }
    
    public bool IsParametersCacheOutDated
    {
      get
      {
        if (!IsParametersCacheLoaded)
          return true;
        
        return ParametersCache.IsOutDated(this.LastUpdate);
      }
    }
    
    public bool IsSourcesCacheLoaded
    {
      get
      {
        SourcesCache = RemoteMechanismInfoCache.LoadCache<RemoteMechanismInfoCache>(this, SourcesCacheInfoName);
        return SourcesCache;
      }
    }

    public bool IsPreviewImageCacheLoaded
    {
      get
      {
        PreviewImageCache = RemoteMechanismInfoCache.LoadCache<RemoteMechanismInfoCache>(this, PreviewImageCacheInfoName);
        return PreviewImageCache;
      }
    }

    public bool IsParametersCacheLoaded
    {
      get
      {
        ParametersCache = RemoteMechanismInfoCache.LoadCache<ParametersCache>(this, ParametersCacheInfoName);
        return ParametersCache;
      }
    }

    public List<MechanismParameter> CachedParameters
    {
      get
      {
        if (IsParametersCacheLoaded)
        {
          return ParametersCache.Parameters;
        }
        
        return new List<MechanismParameter>();
      }
    }

    /// <summary>
    /// A null list is ignored. A new record is stamped with the current LastUpdate, while an
    /// already stored record keeps its stamp and only has its parameters replaced before saving.
    /// </summary>
    public void CacheParametersInfo(List<MechanismParameter> parameters)
    {
      if (parameters == null)
        return;
      
      if (!IsParametersCacheLoaded)
      {
        ParametersCache = new ParametersCache(this.LastUpdate, parameters);
      }
      else
      {
        ParametersCache.Parameters.Clear();
        ParametersCache.Parameters.AddRange(parameters);
      }
      
      ParametersCache.SaveCache(this, ParametersCacheInfoName);
    }

    /// <summary>
    /// Creates a record stamped with LastUpdate only if none is stored; otherwise the loaded record
    /// is saved again unchanged.
    /// </summary>
    public void CachePreviewImageInfo()
    {
      if (!IsPreviewImageCacheLoaded)
      {
        PreviewImageCache = new RemoteMechanismInfoCache(this.LastUpdate);
      }
      
      PreviewImageCache.SaveCache(this, PreviewImageCacheInfoName);
    }

    /// <summary>
    /// Same pattern as the preview record, applied to the downloaded mechanism file.
    /// </summary>
    public void CacheSourcesInfo()
    {
      if (!IsSourcesCacheLoaded)
      {
        SourcesCache = new RemoteMechanismInfoCache(this.LastUpdate);
      }
      
      SourcesCache.SaveCache(this, SourcesCacheInfoName);
    }
    
    public override bool IsEquals(AbstractMechanismInfo other)
    {
      return base.IsEquals(other);
    }
  }
  
  /// <summary>
  /// A name and value pair, read from a mechanism's parameter JSON or received from the server.
  /// </summary>
  public class MechanismParameter
  {
    public string Name;
    public string Value;
  }
}
