using Dot.StreamObject;

namespace Ixlelin.Entity
{
	/// <summary>
	/// Entity for one CENTERM row.
	/// </summary>
	public class CENTERMEntity : EntityObject
	{
		private string _CTR_CODE = "";

		[AttributeMapping(TableName = "CENTERM", ColumnName = "CTR_CODE")]
		public string CTR_CODE
		{
			get { return _CTR_CODE; }
			set { _CTR_CODE = value; }
		}
	}
}
