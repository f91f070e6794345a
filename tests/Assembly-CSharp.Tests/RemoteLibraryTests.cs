/*
 * Drives the app's remote mechanism library against a local HTTP server that serves package files
 * from a folder. The test saves a two-axis table package into that folder, swaps its preview entry
 * for known bytes, starts the server and redirects the app's static server URLs to it. It then
 * checks the listing, the custom parameters, the preview bytes and the download, and finally that
 * an unknown GUID yields false or empty results rather than data.
 */
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading.Tasks;
using Assets.Scripts.Common;
using Assets.Scripts.Controller.Context;
using Assets.Scripts.Controller.ServerConnectors.Executor;
using Assets.Scripts.Model.Mechanisms;
using Assets.Scripts.Serialization.MechanismData;
using VendorWebApiStandIn;
using Xunit;

/// <summary>
/// The remote mechanism library (MechanismsLibraryPanel → MechanismsLibraryContext → DornezoServerAPIConnector) against
/// the web API stand-in, which serves the packages stored in its Mechanisms folder.
/// </summary>
public class RemoteLibraryTests
{
    /// <summary>
    /// The server URLs are the app's runtime settings that PublicConstants.InitServerUrl composes from the URL
    /// DornezoLM.dll gives (a Windows DLL, absent here): the same composition, on the stand-in's address.
    /// </summary>
    private static void PointServerUrlsAt(string baseUrl)
    {
        // The three URLs below are built from this one, so it must be set first; baseUrl is joined
        // with no separator and so needs its trailing slash.
        PublicConstants.DORNEZO_SERVER_API_APP = baseUrl + "DornezoServerApi";
        PublicConstants.DORNEZO_SERVER_API_PUBLIC_URL = PublicConstants.DORNEZO_SERVER_API_APP + "/ApiPublic";
        PublicConstants.DOWNLOAD_MECHANISM_PREVIEW_URL = PublicConstants.DORNEZO_SERVER_API_APP + "/GetMechanismPreview?mechanismguid=";
        PublicConstants.DOWNLOAD_MECHANISM_URL = PublicConstants.DORNEZO_SERVER_API_APP + "/DownloadMechanismFile?mechanismguid=";
    }

    [Fact]
    public async Task RemoteLibraryListsParametersPreviewAndDownload()
    {
        Assert.NotNull(Host.Scene);
        var server = new StandInServer(Host.TempFolder());
        Directory.CreateDirectory(server.MechanismsFolder);
        var table = Mechanism.CreateMechanism(typeof(RotaryTable2Axes));
        table.Caption = "Tilting table";
        var package = await MechanismTests.SavePackage(table, server.MechanismsFolder);
        // Known preview bytes, so the preview the server returns can be compared byte for byte.
        var preview = new byte[] { 0x89, 0x50, 0x4E, 0x47, 1, 2, 3 };
        using (var archive = ZipFile.Open(package, ZipArchiveMode.Update))
        {
            // The saved package must already hold a preview entry, because GetEntry would
            // otherwise return null; deleting it first keeps the archive from holding two entries
            // of the same name.
            archive.GetEntry(MechanismsLibraryContext.Instance.PreviewEntryName).Delete();
            using (var stream = archive.CreateEntry(MechanismsLibraryContext.Instance.PreviewEntryName).Open())
                stream.Write(preview, 0, preview.Length);
        }
        // Started only after the archive is disposed, so the server reads the rewritten package.
        server.Start(StandInServer.FreePort());
        try
        {
            PointServerUrlsAt(server.BaseUrl);

            var list = await MechanismsLibraryContext.Instance.GetAllRemoteMechanismsInfo();
            var info = Assert.IsType<RemoteMechanismInfo>(Assert.Single(list));
            Assert.Equal(table.GUID, info.Guid);
            Assert.Equal(nameof(RotaryTable2Axes), info.Type);
            Assert.Equal(2, info.AxesCount);

            var parameters = await DornezoServerAPIConnector.GetMechanismCustomParameters(info.Guid);
            Assert.Contains(parameters, p => p.Name == "MechanismCaption" && p.Value == "Tilting table");

            Assert.Equal(preview, await DornezoServerAPIConnector.GetMechanismPreviewContent(info.Guid));

            var target = Path.Combine(Host.TempFolder(), "downloaded.mmm");
            // Downloading also records the target path on the info object, and the file must match
            // the served package exactly.
            await MechanismsLibraryContext.Instance.DownloadMechanismToFolder(info, target);
            Assert.Equal(target, info.CachedSerializedMechanismFn);
            Assert.Equal(File.ReadAllBytes(package), File.ReadAllBytes(target));
            var read = await MechanismDataDeserializer.DeserializeMechanism(target);
            Assert.Equal("Tilting table", Assert.IsType<RotaryTable2Axes>(read).Caption);

            // An unknown mechanism: no file, no preview, no parameters.
            Assert.False(DornezoServerAPIConnector.DownloadMechanism("unknown", Path.Combine(Host.TempFolder(), "x.mmm")));
            Assert.Empty(await DornezoServerAPIConnector.GetMechanismPreviewContent("unknown"));
            Assert.Empty(await DornezoServerAPIConnector.GetMechanismCustomParameters("unknown"));
        }
        finally
        {
            // Stopped in finally, so a failed assertion still frees the port.
            server.Stop();
        }
    }
}
