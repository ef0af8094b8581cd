/*
 * Tests the small value types: the text of an exception policy notification, the display-name
 * fallback, parsing of the two type-id attributes, and the JSON naming of a common workflow
 * failure. Expected strings use Environment.NewLine so they match on any platform.
 */
using Microsoft.Extensions.Logging;
using Xunit;

namespace Acme.Wattle.DomainObjects.Interfaces.Tests
{
    public class ValueTests
    {
        static readonly string NL = Environment.NewLine;

        [Fact]
        public void A_notification_writes_details_and_data_only_when_they_are_given()
        {
            var full = new ExceptionPolicyNotfication(LogLevel.Error, "failed", "at step 2",
                new Dictionary<string, string> { ["order"] = "42", ["sku"] = "A-7" });

            // Every part ends in a newline; data gets a header with its count, then one "key :
            // value" line per entry in the order added.
            Assert.Equal($"Level = Error{NL}Message = failed{NL}Details = at step 2{NL}Data (2) :{NL}order : 42{NL}sku : A-7{NL}", full.ToString());
            // The two-argument constructor gives no details and no data, so both lines are left
            // out rather than written empty.
            Assert.Equal($"Level = Information{NL}Message = done{NL}", new ExceptionPolicyNotfication(LogLevel.Information, "done").ToString());
            // Empty details and empty data are still written, so only missing values are skipped.
            Assert.Equal($"Level = Debug{NL}Message = done{NL}Details = {NL}Data (0) :{NL}", new ExceptionPolicyNotfication(LogLevel.Debug, "done", "", new Dictionary<string, string>()).ToString());
        }

        [Fact]
        public void A_display_name_comes_from_the_provider_else_from_the_guid()
        {
            // The provider is static; saving it and restoring it in finally keeps it unchanged for
            // other tests even when an assertion fails.
            var saved = WellknownDomainObjectDisplayNames.DisplayNamesProvider;
            try
            {
                // With no provider set, the name is the Guid's lowercase text, which equals the
                // string the id was parsed from.
                Assert.Equal(Caller.OrderType, WellknownDomainObjectDisplayNames.GetDisplayName(Caller.OrderTypeId));
                WellknownDomainObjectDisplayNames.DisplayNamesProvider = typeId => typeId == Caller.OrderTypeId ? "Order" : "?";
                Assert.Equal("Order", WellknownDomainObjectDisplayNames.GetDisplayName(Caller.OrderTypeId));
                // A null provider is accepted and falls back to the Guid's text again.
                WellknownDomainObjectDisplayNames.DisplayNamesProvider = null;
                Assert.Equal(Caller.OrderType, WellknownDomainObjectDisplayNames.GetDisplayName(Caller.OrderTypeId));
            }
            finally
            {
                WellknownDomainObjectDisplayNames.DisplayNamesProvider = saved;
            }
        }

        [Fact]
        public void The_type_id_attributes_read_a_guid_and_refuse_null_and_malformed_text()
        {
            Assert.Equal(Caller.OrderTypeId, new DomainObjectInterfaceAttribute(Caller.OrderType).DomainObjectTypeId);
            Assert.Equal(Caller.OrderTypeId, new DomainObjectRegistersInterfaceAttribute(Caller.OrderType).DomainObjectTypeId);
            // Null gives ArgumentNullException and "order" gives FormatException, the exceptions
            // the Guid string constructor throws.
            Assert.Throws<ArgumentNullException>(() => new DomainObjectInterfaceAttribute(null));
            Assert.Throws<ArgumentNullException>(() => new DomainObjectRegistersInterfaceAttribute(null));
            Assert.Throws<FormatException>(() => new DomainObjectInterfaceAttribute("order"));
            Assert.Throws<FormatException>(() => new DomainObjectRegistersInterfaceAttribute("order"));
        }

        [Fact]
        public void A_common_workflow_failure_is_written_by_name_in_both_json_libraries()
        {
            // Both libraries must write the value as its name in a JSON string and read it back
            // from that name.
            Assert.Equal("\"Unexpected\"", Newtonsoft.Json.JsonConvert.SerializeObject(CommonWorkflowException.Unexpected));
            Assert.Equal("\"Unexpected\"", System.Text.Json.JsonSerializer.Serialize(CommonWorkflowException.Unexpected));
            Assert.Equal(CommonWorkflowException.ServiceTemporarilyUnavailable, Newtonsoft.Json.JsonConvert.DeserializeObject<CommonWorkflowException>("\"ServiceTemporarilyUnavailable\""));
            Assert.Equal(CommonWorkflowException.ServiceTemporarilyUnavailable, System.Text.Json.JsonSerializer.Deserialize<CommonWorkflowException>("\"ServiceTemporarilyUnavailable\""));
        }
    }
}
