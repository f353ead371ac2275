/*
 * Serves car positions over HTTP: GetCarCoordinates loads names for uncached car ids through the
 * data layer, places each new car on a diagonal, then shifts every cached point by a shared,
 * growing offset before returning the requested ones.
 */
using System.Linq;
using System.Web.Http;
using update4u.SPS.DataLayer;
using Matrix42.Common;
using System;
using System.Collections.Generic;
using System.Data;

namespace FleetManagementWebService
{
    [RoutePrefix("api/fleetmanagement")]
    public class FleetManagementController : ApiController
    {
        private Dictionary<Guid, Point> cars = new Dictionary<Guid, Point>();
        /// <summary>
        /// Static, so shared by every controller instance; each coordinates call adds 0.001 under a
        /// lock on the controller type.
        /// </summary>
        public static double Move = 0;

        [Route("cardetails")]
        [HttpPost]
        public string GetCar([FromBody]Guid[] ids)
        {

            return "Blah";
        }

        [Route("carsgeo")]
        [HttpPost]
        public Point[] GetCarCoordinates([FromBody]Guid[] ids)
        {
            
            lock (typeof(FleetManagementController)) Move += 0.001;

            // Null or empty input returns null, after Move has already grown.
            if (ids == null || ids.Length == 0) return null;
       
            var newids = ids.Where(id => !cars.Keys.Contains(id)).ToArray();

            if (newids.Length > 0)
            {
                var table = FragmentRequestBase.SimpleLoad(SPSDataEngineSchemaReader.ClassGetIDFromName("FLMCarClassBase"), "Name, [Expression-ObjectID] as Id ", AsqlHelper.BuildInCondition("[Expression-ObjectID]", ids));
                foreach (DataRow row in table.Rows)
                {
                    // Start position steps 0.01 per car already cached; with two cached, the new
                    // car starts at 50.146, 8.589.
                    cars.Add((Guid)row["ID"],
                        new Point() { Id = (Guid)row["ID"], Title = row["Name"].ToString(), Lat = 50.126 + (cars.Count * 0.01), Lng = 8.609 - (cars.Count * 0.01) });
                }
            }

            foreach (var c in cars.Values)
            {
                // Adds the whole accumulated Move, not one step, so points shift further on each
                // call.
                c.Lat += Move;
                c.Lng += Move;
            }
            
            return cars.Values.Where(c => ids.Contains(c.Id)).ToArray();
        }
    }

    public class Point
    {
        public double Lat { get; set; }
        public double Lng { get; set; }
        public string Title { get; set; }
        public Guid Id{ get; set; }
    }
    
}
