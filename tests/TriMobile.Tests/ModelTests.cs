/*
 * Checks the client models and their wire format without a device. The state tests set State on a
 * fresh model, then compare the derived IsPaused and ItemColor with the expected values and record
 * the PropertyChanged names in the order they are raised. The last test gzips a JSON array,
 * base64-encodes it and reads it back through ZippedJsonHelper with ServiceInfoConverter, the same
 * path Server.Get uses for real responses.
 */
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Text;
using Ralnevio.Interfaces.WebInterfaces.Models;
using TriMobile.Common;
using TriMobile.Models;
using Xamarin.Forms;
using Xunit;

namespace TriMobile.Tests
{
    public class ModelTests
    {
        [Theory]
        [InlineData(AssignmentServiceUsageState.Executed, false, "LightGray")]
        [InlineData(AssignmentServiceUsageState.Processing, false, "AliceBlue")]
        [InlineData(AssignmentServiceUsageState.PartsWaiting, true, "LightYellow")]
        [InlineData(AssignmentServiceUsageState.Scheduled, false, "White")]
        public void ServiceUsage_PausedAndColourFollowTheState(AssignmentServiceUsageState state, bool paused, string colour)
        {
            var usage = new AssignmentServiceUsageInfo();
            var changed = new List<string>();
            // Records every notification raised after this point, so the list shows both which
            // properties changed and in what order.
            usage.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            usage.State = state;
            Assert.Equal(paused, usage.IsPaused);
            // The colour name is looked up as a public static field of Color by reflection, so
            // "AliceBlue" yields Color.AliceBlue; a name with no such field makes GetField return
            // null and the test fails with an exception.
            Assert.Equal(typeof(Color).GetField(colour).GetValue(null), usage.ItemColor);
            // Setting State must raise exactly these three names in this order; an extra or
            // reordered notification fails the test.
            Assert.Equal(new[] { "State", "ItemColor", "IsPaused" }, changed);
        }

        [Theory]
        [InlineData(AssignmentStates.Draft, "LightGray")]
        [InlineData(AssignmentStates.Ready, "LightGreen")]
        [InlineData(AssignmentStates.Processing, "LightBlue")]
        [InlineData(AssignmentStates.Cancelled, "LightCoral")]
        [InlineData(AssignmentStates.Scheduled, "Orange")]
        [InlineData(AssignmentStates.Paid, "White")]
        public void Assignment_ColourFollowsTheState(AssignmentStates state, string colour)
        {
            var assignment = new AssignmentInfo();
            var changed = new List<string>();
            assignment.PropertyChanged += (s, e) => changed.Add(e.PropertyName);
            assignment.State = state;
            Assert.Equal(typeof(Color).GetField(colour).GetValue(null), assignment.ItemColor);
            // Unlike the usage, an assignment raises no IsPaused notification when its State
            // changes.
            Assert.Equal(new[] { "State", "ItemColor" }, changed);
        }

        [Fact]
        public void Assignment_ServicesAreTheUsagesOrEmpty()
        {
            var usage = new AssignmentServiceUsageInfo();
            // With no usages set, Services is an empty sequence rather than null.
            Assert.Empty(new AssignmentInfo().Services);
            Assert.Equal(new[] { usage }, new AssignmentInfo { AssignmentServicesUsages = new IAssignmentServiceUsageInfo[] { usage } }.Services);
        }

        [Fact]
        public void ZippedJson_ReadsAssignmentsWithTheirUsagesAsDataStoreOfficeDoes()
        {
            // The assignment's State is written as its enum name, while the usage's State is the
            // number 2.
            var json = "[{\"Number\":\"ЗН-7\",\"State\":\"Ready\",\"AssignmentServicesUsages\":[{\"ServiceName\":\"Мойка\",\"State\":2}]}]";
            var zipped = new MemoryStream();
            // The GZipStream must be disposed before ToArray is called, so that all compressed
            // data has been flushed into the memory stream.
            using (var gzip = new GZipStream(zipped, CompressionMode.Compress))
            {
                gzip.Write(Encoding.UTF8.GetBytes(json));
            }
            var assignment = ZippedJsonHelper.GetObjectFromZippedString<AssignmentInfo[]>(System.Convert.ToBase64String(zipped.ToArray()), new ServiceInfoConverter())[0];
            Assert.Equal(("ЗН-7", AssignmentStates.Ready), (assignment.Number, assignment.State));
            var usage = Assert.IsType<AssignmentServiceUsageInfo>(Assert.Single(assignment.AssignmentServicesUsages));
            // The number 2 is read as Processing, and the next assertion checks that serialising
            // the usage writes it back as the number 2 rather than as a name.
            Assert.Equal(("Мойка", AssignmentServiceUsageState.Processing), (usage.ServiceName, usage.State));
            Assert.Contains("\"State\":2", usage.GetSerializedString());
        }
    }
}
