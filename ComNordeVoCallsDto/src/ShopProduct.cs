/*
 * One purchasable shop item. The required members are an id, a category, a highlight type, a
 * regular SKU, an asset and earnings. The optional members cover a discount SKU, a discount value,
 * promo data and a discount end timestamp. ToString prints all ten fields, null or not, in tag
 * order.
 */
using System.Text;


using ProtoBuf;
namespace Com.NordeVo.Calls.Dto {
[ProtoContractAttribute()]
public class ShopProduct
{
  [ProtoMember(1, IsRequired = true, Name = @"id")]
  public string id;
  [ProtoMember(2, IsRequired = true, Name = @"shop_category")]
  public ShopCategory shop_category;
  [ProtoMember(3, IsRequired = true, Name = @"highlight_type")]
  public ShopProductHighlightType highlight_type;
  [ProtoMember(4, IsRequired = true, Name = @"regular_sku")]
  public string regular_sku;
  /// <summary>
  /// Named discout_sku on the wire as well; renaming the Name string changes what protobuf-net
  /// reports for the field, but the tag 5 is what identifies it in the encoded data.
  /// </summary>
  [ProtoMember(5, IsRequired = false, Name = @"discout_sku")]
  public string discout_sku;
  /// <summary>
  /// Optional; a 0 discount is omitted on write and reads back as 0.
  /// </summary>
  [ProtoMember(6, IsRequired = false, Name = @"discount_value")]
  public int discount_value;
  [ProtoMember(7, IsRequired = true, Name = @"asset")]
  public Asset asset;
  [ProtoMember(8, IsRequired = true, Name = @"earnings")]
  public Wallet earnings;
  /// <summary>
  /// A null promo_data prints as an empty label in ToString.
  /// </summary>
  [ProtoMember(9, IsRequired = false, Name = @"promo_data")]
  public PromoData promo_data;
  /// <summary>
  /// Optional 64-bit value; 0 is not written.
  /// </summary>
  [ProtoMember(10, IsRequired = false, Name = @"discount_end_timestamp")]
  public long discount_end_timestamp;

  public ShopProduct() {
  }

  public override string ToString() {
    StringBuilder __sb = new StringBuilder("{\n");
    __sb.Append("id: ");
    __sb.Append(id);
    __sb.Append("\n");
    __sb.Append("shop_category: ");
    __sb.Append(shop_category);
    __sb.Append("\n");
    __sb.Append("highlight_type: ");
    __sb.Append(highlight_type);
    __sb.Append("\n");
    __sb.Append("regular_sku: ");
    __sb.Append(regular_sku);
    __sb.Append("\n");
    __sb.Append("discout_sku: ");
    __sb.Append(discout_sku);
    __sb.Append("\n");
    __sb.Append("discount_value: ");
    __sb.Append(discount_value);
    __sb.Append("\n");
    __sb.Append("asset: ");
    __sb.Append(asset);
    __sb.Append("\n");
    __sb.Append("earnings: ");
    __sb.Append(earnings);
    __sb.Append("\n");
    __sb.Append("promo_data: ");
    __sb.Append(promo_data);
    __sb.Append("\n");
    __sb.Append("discount_end_timestamp: ");
    __sb.Append(discount_end_timestamp);
    __sb.Append("\n");
    __sb.Append("}\n");
    return __sb.ToString();
  }

}

}
