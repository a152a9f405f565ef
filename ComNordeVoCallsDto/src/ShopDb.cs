/*
 * Shop catalogue: optional lists of currencies and products, a required version, and starter pack
 * pass settings given as an hour length and a ratio. ToString prints fields in declaration order,
 * which here matches tags 1 to 5. Each list is skipped when null.
 */
using System.Collections.Generic;
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class ShopDb
{
  [ProtoMember(1, IsRequired = false, Name = @"currencies")]
  public List<Currency> currencies;
  /// <summary>
  /// Required, so it is written even when 0; it is the only required member of this class.
  /// </summary>
  [ProtoMember(2, IsRequired = true, Name = @"version")]
  public int version;
  [ProtoMember(3, IsRequired = false, Name = @"shop_products")]
  public List<ShopProduct> shop_products;
  [ProtoMember(4, IsRequired = false, Name = @"starter_pack_pass_length_hours")]
  public int starter_pack_pass_length_hours;
  /// <summary>
  /// A double; ToString formats it with the current culture, so the decimal separator can differ
  /// between machines.
  /// </summary>
  [ProtoMember(5, IsRequired = false, Name = @"starter_pack_pass_ratio")]
  public double starter_pack_pass_ratio;

  public ShopDb() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    // Elements are printed through their own ToString, each after one space.
    if (currencies != null) {
      __sb.Append("currencies:[\n");
      foreach (Currency item in currencies) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    __sb.Append("version: ");
    __sb.Append(version);
    __sb.Append("\n");
    if (shop_products != null) {
      __sb.Append("shop_products:[\n");
      foreach (ShopProduct item in shop_products) {
        __sb.Append(" ");
        __sb.Append(item.ToString());
        __sb.Append("\n");
      }
      __sb.Append("]\n");
    }
    __sb.Append("starter_pack_pass_length_hours: ");
    __sb.Append(starter_pack_pass_length_hours);
    __sb.Append("\n");
    __sb.Append("starter_pack_pass_ratio: ");
    __sb.Append(starter_pack_pass_ratio);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
