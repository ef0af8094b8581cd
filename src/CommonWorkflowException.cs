/*
 * Workflow error codes stored as negative ints; the Newtonsoft and System.Text.Json attributes
 * both make them serialize by member name, not by number.
 */
using System.Text.Json.Serialization;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System.ComponentModel;

namespace Acme.Wattle.DomainObjects.Interfaces
{
    [Newtonsoft.Json.JsonConverter(typeof(StringEnumConverter))]
    [System.Text.Json.Serialization.JsonConverter(typeof(JsonStringEnumConverter))]
    public enum CommonWorkflowException : int
    {
        [Description("Сервис временно недоступен")]
        ServiceTemporarilyUnavailable = -101,
        [Description("Неожиданная ошибка")]
        Unexpected = -102,
    }
}
