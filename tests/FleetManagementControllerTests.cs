/*
 * Tests the fleet-management Web API in memory, posting ID arrays as JSON through an HttpServer
 * built from attribute routes and reading back typed results.
 */
using System.Linq;
using System.Net.Http;
using System.Web.Http;
using FleetManagementWebService;
using Xunit;

public class FleetManagementControllerTests
{
    private static T Post<T>(string job, params string[] ids)
    {
        // Web API finds controllers in loaded assemblies.
        _ = FleetManagementController.Move;
        var config = new HttpConfiguration();
        config.MapHttpAttributeRoutes();
        return new HttpClient(new HttpServer(config)).PostAsJsonAsync("http://localhost/api/fleetmanagement/" + job, ids).Result.Content.ReadAsAsync<T>().Result;
    }

    [Fact]
    public void CarsGeo()
    {
        var cars = Post<Point[]>("carsgeo", "11bba147-f603-4d9c-bd0f-3e7a5032146b", "cfe0c525-d67e-495c-941c-42a086bb2947");
        var move = FleetManagementController.Move;
        Assert.Equal(new[] { "Golf", "Polo" }, cars.Select(c => c.Title));
        // Move is read after the first post, so the expected coordinates include the offset as it
        // stood then.
        Assert.Equal(50.136 + move, cars[1].Lat, 9);
        Assert.Equal(8.599 + move, cars[1].Lng, 9);
        Assert.Null(Post<Point[]>("carsgeo"));
        System.Threading.Tasks.Parallel.For(0, 10000000, i => new FleetManagementController().GetCarCoordinates(null));
        // The expected value assumes each call, the empty post included, adds 0.001 to Move:
        // 10,000,001 calls give 10000.001.
        Assert.Equal(move + 10000.001, FleetManagementController.Move, 3);
    }

    [Fact]
    public void CarDetails()
    {
        Assert.Equal("Blah", Post<string>("cardetails"));
    }
}
