/*
 * Newtonsoft.Json converter that creates every IAssignmentServiceUsageInfo as a concrete
 * AssignmentServiceUsageInfo, whatever objectType is requested.
 */
using Newtonsoft.Json.Converters;
using Ralnevio.Interfaces.WebInterfaces.Models;

namespace TriMobile.Models
{
	public class ServiceInfoConverter : CustomCreationConverter<IAssignmentServiceUsageInfo>
	{
		public override IAssignmentServiceUsageInfo Create(System.Type objectType)
		{
			return new AssignmentServiceUsageInfo();
		}
	}
}
