/*
 * Manages mechanism files in a local library folder and a per-Guid cache of server downloads. Each
 * mechanism file is a zip archive that holds a JSON parameter entry and a preview image.
 * GetMechanismInfo turns the JSON entry into a LocalMechanismInfo, which library scans, imports
 * and cache lookups all reuse. Server data goes through DornezoServerAPIConnector into
 * cacheRoot/guid/, and RemoteMechanismInfo's cache records decide whether a stored preview,
 * parameter list or mechanism file can be reused. Failures are logged and become null, false,
 * empty or partial results rather than exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Common;
using Assets.Scripts.Controller.ServerConnectors.Executor;
using Newtonsoft.Json;
using UnityEngine;

namespace Assets.Scripts.Controller.Context
{
  public class MechanismsLibraryContext
  {
    public static MechanismsLibraryContext Instance = new MechanismsLibraryContext();

    /// <summary>
    /// The file extension that library scans look for, and the entry names inside each mechanism
    /// zip archive.
    /// </summary>
    public readonly string SerializedMechanismExt = ".mmm";
    public readonly string DescriptionEntryName   = "mechanismDescription.xml";
    public readonly string PreviewEntryName       = "mechanism_preview.png";
    public readonly string ParamsEntryName        = "mechanism_params.json";

    /// <summary>
    /// File names used inside a mechanism's cache folder for the downloaded preview and the
    /// downloaded mechanism file.
    /// </summary>
    private readonly string PreviewFileName      = "preview.png";
    private readonly string MechanismFileName    = "mechanism.mmm";

    /// <summary>
    /// Creates the cache folder on any access where it is missing. Later code appends names
    /// straight onto the returned path, so the constant must end in a separator.
    /// </summary>
    public string MechanismsLibraryCacheFolder
    {
      get
      {
        if (!Directory.Exists(PublicConstants.MechanismsLibraryCacheFolder))
          Directory.CreateDirectory(PublicConstants.MechanismsLibraryCacheFolder);
        
        return PublicConstants.MechanismsLibraryCacheFolder;
      }
    }

    /// <summary>
    /// Same create-on-read pattern for the local library folder.
    /// </summary>
    public string MechanismsLocalLibraryPath
    {
      get
      {
        if (!Directory.Exists(PublicConstants.MechanismsLibraryPath))
          Directory.CreateDirectory(PublicConstants.MechanismsLibraryPath);
        
        return PublicConstants.MechanismsLibraryPath;
      }
    }

    /// <summary>
    /// Copies a mechanism file into the library folder only if its info can be read, the file
    /// exists and it is not already inside that folder. When a library entry with the same Guid
    /// exists, that entry's file is overwritten; otherwise the copy keeps the source file name.
    /// Returns the info with its path pointing at the copy, the unchanged info for a file already
    /// in the library, or null on error.
    /// </summary>
    public async Task<LocalMechanismInfo> AddMechanismToLocalLibrary(string pathToFile)
    {
      LocalMechanismInfo mechInfo = null;

      try
      {
        mechInfo = GetMechanismInfo(pathToFile);
        // Both directories are compared as full paths without trailing separators and ignoring
        // case, so a relative form or a trailing slash still matches.
        if (
            mechInfo 
            && mechInfo.IsSourceExists
            && !Path.GetFullPath(Path.GetDirectoryName(mechInfo.SerializedMechanismFn)).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar)
                .Equals(Path.GetFullPath(MechanismsLocalLibraryPath).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar), StringComparison.OrdinalIgnoreCase)
            )
        {
          AbstractMechanismInfo alreadyExistsMech = null;
          // Each import rescans and reparses every library file to find a Guid match.
          List<AbstractMechanismInfo> allMechsInfo = await GetAllLocalMechanismsInfoFromLibrary();
          foreach (AbstractMechanismInfo info in allMechsInfo)
          {
            if (info.IsEquals(mechInfo))
            {
              alreadyExistsMech = info;
              break;
            }
          }

          string newPath = "";
          if (alreadyExistsMech is LocalMechanismInfo localInfo)
          {
            newPath = localInfo.SerializedMechanismFn;
          }
          else
          {
            // Plain concatenation that relies on the library path ending in a separator.
            newPath = MechanismsLocalLibraryPath + Path.GetFileName(mechInfo.SerializedMechanismFn);
          }

          if (newPath.Length > 0)
          {
            File.Copy(mechInfo.SerializedMechanismFn, newPath, true);
            mechInfo.SerializedMechanismFn = newPath;
          }
          
        }
      }
      catch (Exception ex)
      {
        // Any failure, including a failed copy, discards the info so the caller gets null.
        mechInfo = null;
        
        MLogger.Error(ex);
      }

      return await Task.FromResult(mechInfo);
    }

    /// <summary>
    /// A null Find result converts to false through the implicit bool operator. Unlike IsEquals,
    /// this compares Guids case-sensitively, and any error gives false.
    /// </summary>
    public async Task<bool> IsMechanismAlreadyExistsInLibrary(string mechGuid)
    {
      bool exists = false;

      try
      {
        List<AbstractMechanismInfo> allMechsInfo = await GetAllLocalMechanismsInfoFromLibrary();
        exists = allMechsInfo.Find(m => !(m.Guid is null) && m.Guid == mechGuid);
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return exists;
    }

    /// <summary>
    /// Runs the directory scan on a thread-pool thread and skips unreadable files. Files sharing a
    /// Guid are reduced to the first one in listing order. If the scan throws, the entries gathered
    /// so far are returned.
    /// </summary>
    public async Task<List<AbstractMechanismInfo>> GetAllLocalMechanismsInfoFromLibrary()
    {
      List<AbstractMechanismInfo> mechanismsInfo = new List<AbstractMechanismInfo>();
      
      try
      { 
        await Task.Run(() =>
        {
          string[] files = Directory.GetFiles(MechanismsLocalLibraryPath, $"*{SerializedMechanismExt}");

          foreach (string file in files)
          {
            LocalMechanismInfo info = GetMechanismInfo(file);
            if (info && !ContaitsMechanismInfo(info))
            {
              mechanismsInfo.Add(info);
            }
          }
            
          return;
          // A local function is in scope throughout its enclosing block, so the call above works
          // even though this declaration follows the return.
          bool ContaitsMechanismInfo(AbstractMechanismInfo mechInfo)
          {
            bool containsInfo = mechanismsInfo.Find(m => m.IsEquals(mechInfo));

            return containsInfo;
          }
        });
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return mechanismsInfo;
    }
    
    /// <summary>
    /// Copies the server list into base-typed entries; any failure yields an empty list.
    /// </summary>
    public async Task<List<AbstractMechanismInfo>> GetAllRemoteMechanismsInfo()
    {
      List<AbstractMechanismInfo> mechanismsInfo = new List<AbstractMechanismInfo>();

      try
      {
        List<RemoteMechanismInfo> remoteMechsInfo = await DornezoServerAPIConnector.GetAllMechanismsFromRemoteLibrary(PublicConstants.MachineMakerVersion);

        foreach (RemoteMechanismInfo mechInfo in remoteMechsInfo)
        {
          mechanismsInfo.Add(mechInfo);
        }
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return mechanismsInfo;
    }

    /// <summary>
    /// A null info gives an empty string, which callers treat as having no cache folder.
    /// </summary>
    public string GetMechanismCacheFolder(AbstractMechanismInfo mechanismInfo, bool createIfNotExists = true)
    {
      if (!mechanismInfo)
        return "";
      
      string folderName = GetMechanismCacheFolder(mechanismInfo.Guid, createIfNotExists);

      return folderName;
    }

    public string GetMechanismCacheFolder(string guid, bool createIfNotExists = true)
    {
      string mechanismCacheFolder = "";

      try
      {
        string cacheRoot = MechanismsLibraryCacheFolder;
        string candidateFolder;
        // A null or empty Guid gets a fresh random folder name, so that cache is not reused
        // between calls.
        if (guid != null && guid.Length > 0)
        {
          candidateFolder = cacheRoot + guid + "/";
        }
        else
        {
          candidateFolder = cacheRoot + Guid.NewGuid() + "/";
        }

        // Rejects Guids that resolve outside the cache root. For example, "../x" turns
        // cacheRoot/../x/ into a sibling folder; the exception is logged and an empty string is
        // returned.
        if (!IsPathInsideFolder(candidateFolder, cacheRoot))
        {
          throw new ArgumentException("Invalid mechanism guid: " + guid);
        }

        mechanismCacheFolder = candidateFolder;
        
        // With createIfNotExists false the path is only computed, which lets ClearMechanismCache
        // avoid creating a folder it is about to delete.
        if (createIfNotExists && !Directory.Exists(mechanismCacheFolder))
        {
          Directory.CreateDirectory(mechanismCacheFolder);
        }
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return mechanismCacheFolder;
    }

    /// <summary>
    /// Appending one separator keeps a sibling such as cache2 from counting as inside cache, and
    /// the strictly-longer test excludes the root itself. Example: folder /c/cache with path
    /// /c/cache/abc/ gives true, while /c/cache2/x gives false.
    /// </summary>
    private static bool IsPathInsideFolder(string path, string folder)
    {
      string fullFolder = Path.GetFullPath(folder).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
      string fullPath = Path.GetFullPath(path);

      return fullPath.Length > fullFolder.Length && fullPath.StartsWith(fullFolder, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Local mechanisms read the preview straight from their archive on each call. Remote ones
    /// reuse preview.png from the cache folder unless clearCache is set, the file is missing or the
    /// preview record is outdated; in those cases the image is downloaded, written to the cache and
    /// the record is restamped. Returns an empty array when nothing is found.
    /// </summary>
    public async Task<byte[]> GetMechanismPreviewContent(AbstractMechanismInfo mechanismInfo, bool clearCache = false)
    {
      byte[] content = new byte[0];

      try
      {
        // Runs for every kind of info, so it also creates a cache folder for local mechanisms.
        string mechCacheFolder = GetMechanismCacheFolder(mechanismInfo);
        string mechImageCacheFn = mechCacheFolder + PreviewFileName;
        
        if (mechanismInfo is LocalMechanismInfo localMechInfo)
        {
          content = GetMechanismPreviewContentInternal(localMechInfo.SerializedMechanismFn);
        }
        else if (mechanismInfo is RemoteMechanismInfo remoteMechInfo && mechCacheFolder.Length > 0)
        {
          if (!clearCache && File.Exists(mechImageCacheFn) && !remoteMechInfo.IsPreviewImageCacheOutDated)
          {
            LoadMechanismPreview();
          }
          else
          {
            var previewContent = await DornezoServerAPIConnector.GetMechanismPreviewContent(remoteMechInfo.Guid);
            
            SaveMechanismPreview(previewContent);
            
            remoteMechInfo.CachePreviewImageInfo();
          }
        }

        // These local functions write into the enclosing content variable; a missing or empty
        // cached file leaves content empty.
        bool LoadMechanismPreview()
        {
          if (File.Exists(mechImageCacheFn))
          {
            byte[] fileBytes = File.ReadAllBytes(mechImageCacheFn);
            if (fileBytes != null && fileBytes.Length > 0)
            {
              content = fileBytes;
              return true;
            }
          }

          return false;
        }

        void SaveMechanismPreview(byte[] previewContent)
        {
          // A null or empty download is neither returned nor written, which leaves any older
          // cached file in place.
          if (previewContent != null && previewContent.Length > 0)
          {
            content = previewContent;
            File.WriteAllBytes(mechImageCacheFn, previewContent);
          }
        }
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return await Task.FromResult(content);
    }

    /// <summary>
    /// Returns a new list. Local info contributes its stored parameters; remote info first
    /// refreshes its parameter cache from the server when that cache is outdated, then reads the
    /// cached list back.
    /// </summary>
    public async Task<List<MechanismParameter>> GetPreLoadMechanismParameters(AbstractMechanismInfo mechanismInfo)
    {
      List<MechanismParameter> parameters = new List<MechanismParameter>();
      
      try
      {
        if (mechanismInfo is LocalMechanismInfo localMechInfo)
        {
          parameters.AddRange(localMechInfo.Parameters);
        }
        else if (mechanismInfo is RemoteMechanismInfo remoteMechInfo)
        {
          if (remoteMechInfo.IsParametersCacheOutDated)
            remoteMechInfo.CacheParametersInfo(await DornezoServerAPIConnector.GetMechanismCustomParameters(mechanismInfo.Guid));
          
          parameters.AddRange(remoteMechInfo.CachedParameters);
        }
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return parameters;
    }

    /// <summary>
    /// Returns null when the archive lacks a parameters entry, the entry is empty, or opening or
    /// parsing fails.
    /// </summary>
    public LocalMechanismInfo GetMechanismInfo(string pathToMechFile)
    {
      LocalMechanismInfo mechInfo = null;

      try
      {
        var archive = ZipFile.OpenRead(pathToMechFile);
        if (archive != null && archive.Entries.Count > 0)
        {
          var entry = archive.GetEntry(ParamsEntryName);
          if (entry != null && entry.Length > 0)
          {
            Stream stream = entry.Open();
            if (stream.CanRead)
            {
              using (var reader = new StreamReader(stream))
              {
                string mechInfoStr = reader.ReadToEnd();
                mechInfo = JsonConvert.DeserializeObject<LocalMechanismInfo>(mechInfoStr);
                // Set after parsing, so the path reflects where the file was actually read rather
                // than anything stored in the JSON.
                mechInfo.SerializedMechanismFn = pathToMechFile;
                reader.Close();
              }
            }
          }
        }
        archive.Dispose();
      }
      catch (Exception e)
      {
        MLogger.Error(e);
        mechInfo = null;
      }
      
      return mechInfo;
    }

    /// <summary>
    /// Reads mechanism.mmm from the Guid's cache folder, creating the folder if needed; gives null
    /// when no readable file is there.
    /// </summary>
    public LocalMechanismInfo GetLocalMechanismInfo(string guid)
    {
      LocalMechanismInfo mechanismInfo = GetMechanismInfo(GetMechanismCacheFolder(guid) + MechanismFileName);

      return mechanismInfo;
    }

    /// <summary>
    /// Reuses the cached file when the sources record is current and the file exists. Otherwise it
    /// downloads into the cache folder and, only on success, records the path and restamps the
    /// record. Does nothing for a null info or when no cache folder can be made.
    /// </summary>
    public Task DownloadMechanismToCacheFolder(RemoteMechanismInfo mechanismInfo)
    {
      return Task.Run(() =>
      {
        if (!mechanismInfo)
          return;
        
        string cacheFolder = GetMechanismCacheFolder(mechanismInfo);
        if (cacheFolder.Length == 0)
          return;

        string cacheFileName = cacheFolder + MechanismFileName;
        if ( !mechanismInfo.IsSourcesCacheOutDated )
        {
          if (File.Exists(cacheFileName))
          {
            mechanismInfo.CachedSerializedMechanismFn = cacheFileName;
            return;
          }
        }
          
        if (DornezoServerAPIConnector.DownloadMechanism(mechanismInfo.Guid, cacheFileName))
        {
          mechanismInfo.CachedSerializedMechanismFn = cacheFileName;
          mechanismInfo.CacheSourcesInfo();
        }
      });
    }
    
    /// <summary>
    /// Downloads to a caller-chosen path and records that path on success, without touching the
    /// sources cache record.
    /// </summary>
    public Task DownloadMechanismToFolder(RemoteMechanismInfo mechanismInfo, string pathToFile)
    {
      return Task.Run(() =>
      {
        if (DornezoServerAPIConnector.DownloadMechanism(mechanismInfo.Guid, pathToFile))
        {
          mechanismInfo.CachedSerializedMechanismFn = pathToFile;
        }
      });
    }

    /// <summary>
    /// Deletes the whole cache folder for a non-empty Guid, with everything inside it. A null or
    /// empty Guid is skipped, so no random folder is targeted.
    /// </summary>
    public void ClearMechanismCache(AbstractMechanismInfo mechanismInfo)
    {
      try
      {
        if (!mechanismInfo)
          return;
        
        if (mechanismInfo.Guid is not null && mechanismInfo.Guid.Length > 0)
        {
          string mechCacheFolder = GetMechanismCacheFolder(mechanismInfo.Guid, false);
          if (mechCacheFolder.Length > 0 && Directory.Exists(mechCacheFolder))
          {
            MLogger.Log("Mechanism cache cleared: " + mechanismInfo.Guid);
            Directory.Delete(mechCacheFolder, true);
          }
        }
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }
    }

    private Texture2D GetMechanismPreviewInternal(string pathToMechFile)
    {
      Texture2D image = null;

      try
      {
        // The 256 by 256 size is only initial; LoadImage resizes the texture to match the decoded
        // image.
        image = new Texture2D(256, 256);
        image.LoadImage(GetMechanismPreviewContentInternal(pathToMechFile));
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return image;
    }

    private byte[] GetMechanismPreviewContentInternal(string pathToMechFile)
    {
      byte[] content = new byte[0];
      
      try
      {
        var archive = ZipFile.OpenRead(pathToMechFile);
        if (archive != null && archive.Entries.Count > 0)
        {
          // A missing preview entry makes GetEntry return null; the resulting exception is logged
          // and an empty array is returned.
          var entry = archive.GetEntry(PreviewEntryName);
          if (entry.Length > 0)
          {
            Stream stream = entry.Open();
            if (stream.CanRead)
            {
              byte[] bytes = ReadFully(stream);
              if (bytes != null)
              {
                content = bytes;
              }
              stream.Close();
            }
          }
          archive.Dispose();
        }
      }
      catch (Exception e)
      {
        MLogger.Error(e);
      }

      return content;

      byte[] ReadFully(Stream input)
      {
        using (MemoryStream ms = new MemoryStream())
        {
          input.CopyTo(ms);
          return ms.ToArray();
        }
      }
    }
  }
}
