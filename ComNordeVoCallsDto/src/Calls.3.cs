namespace Com.NordeVo.Calls.Dto
{
  using scg = global::System.Collections.Generic;

   /// <summary>
   /// Root settings document sent to clients; the tag numbers, not the field names, define the wire
   /// format, so renumbering a member breaks every stored or in-flight message.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class GameSettingsDb {
 
      /// <summary>
      /// Fields marked IsRequired are always written by protobuf-net even when they hold the
      /// default, and a message read without them is rejected, so changing this flag breaks
      /// compatibility with existing peers.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="version")]
     public int version;

     /// <summary>
     /// si false, la console de commande d'appel est désactivée
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="console_on")]
     public bool console_on;

     /// <summary>
     /// heure de commencement de la journée d'IP. Exprimée en heure locale (Europe/Paris)
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="daily_ip_start_hour")]
     public int daily_ip_start_hour;

     /// <summary>
     /// url vers CGU
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name="eula_url")]
     public string eula_url;

     /// <summary>
     /// url de mise à jour apple store
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name="url_app_store")]
     public string url_app_store;

     /// <summary>
     /// url de mise à jour google store
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name="url_google_store")]
     public string url_google_store;

     /// <summary>
     /// la liste des pays
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name="countries")]
     public global::System.Collections.Generic.List<FactionLocation> countries;

     /// <summary>
     /// si true, la sauvegarde côté serveur de l'inventaire du joueur est forcée
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = false, Name="sync_inventory_on")]
     public bool sync_inventory_on;

     /// <summary>
     /// si true, l'envoi de la télémétrie à soldera est désactivé
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name="soldera_analytics_off")]
     public bool soldera_analytics_off;

     /// <summary>
     /// le délai minimal en sec dans lequel on attend pour effectuer un envoi des évts soldera
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name="soldera_analytics_min_delay_seconds_between_calls")]
     public int soldera_analytics_min_delay_seconds_between_calls;

     /// <summary>
     /// le délai maximal en sec dans lequel on attend pour effectuer un envoi des évts soldera
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name="soldera_analytics_max_delay_seconds_between_calls")]
     public int soldera_analytics_max_delay_seconds_between_calls;

     /// <summary>
     /// le délai en sec entre deux tentatives d'envoi d'évts soldera, quand l'appel précédent a fini en erreur
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name="soldera_analytics_delay_seconds_retry_when_error")]
     public int soldera_analytics_delay_seconds_retry_when_error;

     /// <summary>
     /// le nb maximal d'évts soldera qu'on cache avant de les envoyer
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name="soldera_analytics_max_cached_events_count")]
     public int soldera_analytics_max_cached_events_count;

     /// <summary>
     /// la durée IRL minimum d'effort lors d'une première session avant d'être en droit de gagner le secteur si on a le premier rang au leaderboard
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name="rta_victory_min_first_time")]
     public int rta_victory_min_first_time;

     /// <summary>
     /// la durée IRL minimum d'effort lors d'une 2ème + session avant d'être en droit de gagner le secteur si on a le premier rang au leaderboard
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name="rta_victory_min_on_later")]
     public int rta_victory_min_on_later;

     /// <summary>
     /// clefs vers textes affichés lors de la victoire du secteur
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(16, IsRequired = false, Name="rta_text_keys")]
     public global::System.Collections.Generic.List<string> rta_text_keys;

     /// <summary>
     /// en cas d'erreur de récupération des messages de victoire, tombe sur cette clef
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(17, IsRequired = false, Name="rta_basic_text_key")]
     public string rta_basic_text_key;

     /// <summary>
     /// id game center du leaderboard
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(18, IsRequired = false, Name="leaderboard_id_gc")]
     public string leaderboard_id_gc;

     /// <summary>
     /// id google play games services du leaderboard
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(19, IsRequired = false, Name="leaderboard_id_gpgs")]
     public string leaderboard_id_gpgs;

     /// <summary>
     /// numéro de version des assets tiles (la version embarquée)
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(20, IsRequired = false, Name="tiles_version")]
     public int tiles_version;

     /// <summary>
     /// serveur principal des tiles
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(21, IsRequired = false, Name="tiles_main_server")]
     public string tiles_main_server;

     /// <summary>
     /// serveur générateur de tiles
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(22, IsRequired = false, Name="tiles_generator_server")]
     public string tiles_generator_server;

     /// <summary>
     /// si true, les appels vers calls sont signés
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(23, IsRequired = false, Name="calls_signing_on")]
     public bool calls_signing_on;

     /// <summary>
     /// l'url du serveur de compokaiju
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(24, IsRequired = false, Name="calls_url")]
     public string calls_url;

      /// <summary>
      /// Tags 25 to 28 are not used in this class; reusing them for new fields could clash with
      /// data written by other builds that still carry them.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(29, IsRequired = false, Name="fps_settings")]
     public FpsSettings fps_settings;

      [global::ProtoBuf.ProtoMemberAttribute(30, IsRequired = false, Name="players_on_map_settings")]
     public PlayersOnMapSettings players_on_map_settings;

     /// <summary>
     /// le délai de recheck du serveur en cas d'indisponibilité
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(31, IsRequired = false, Name="iap_receipt_validation_retry_delay")]
     public int iap_receipt_validation_retry_delay;

     /// <summary>
     /// l'adresse vers le webview d'affichage des events de compokaiju
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(32, IsRequired = false, Name="events_web_view_url")]
     public string events_web_view_url;

     /// <summary>
     /// le délai entre deux appels sur le getEvents
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(33, IsRequired = false, Name="events_delay_seconds_between_calls")]
     public int events_delay_seconds_between_calls;

     /// <summary>
     /// le délai entre deux appels sur le getEvents quand la requête précédente n'a pas abouti
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(34, IsRequired = false, Name="events_delay_seconds_between_calls_when_error")]
     public int events_delay_seconds_between_calls_when_error;

     /// <summary>
     /// la durée de censure d'un joueur quand un joueur le signale 3 fois en 24h dans le chat local
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(35, IsRequired = false, Name="local_chat_banishment_duration_hours")]
     public int local_chat_banishment_duration_hours;

     /// <summary>
     /// on ne montre pas le bouton event si aucun event est en cours (pour l'instant: le world cup unique event)
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(36, IsRequired = false, Name="dont_show_event_button_without_events")]
     public bool dont_show_event_button_without_events;

      [global::ProtoBuf.ProtoMemberAttribute(37, IsRequired = false, Name="crittercism_app_id_prod_ios")]
     public string crittercism_app_id_prod_ios;

      [global::ProtoBuf.ProtoMemberAttribute(38, IsRequired = false, Name="crittercism_app_id_prod_andr")]
     public string crittercism_app_id_prod_andr;

      [global::ProtoBuf.ProtoMemberAttribute(39, IsRequired = false, Name="forced_min_territories_to_access_leaderboard_on_sector")]
     public int forced_min_territories_to_access_leaderboard_on_sector;

      [global::ProtoBuf.ProtoMemberAttribute(40, IsRequired = false, Name="local_chat_max_normal_messages_count")]
     public int local_chat_max_normal_messages_count;

      [global::ProtoBuf.ProtoMemberAttribute(41, IsRequired = false, Name="do_not_use_low_rating_gc")]
     public bool do_not_use_low_rating_gc;

      [global::ProtoBuf.ProtoMemberAttribute(42, IsRequired = false, Name="do_not_use_low_rating_gpgs")]
     public bool do_not_use_low_rating_gpgs;

      [global::ProtoBuf.ProtoMemberAttribute(43, IsRequired = false, Name="range_low_rating_gc")]
     public int range_low_rating_gc;

      [global::ProtoBuf.ProtoMemberAttribute(44, IsRequired = false, Name="range_low_rating_gpgs")]
     public int range_low_rating_gpgs;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      // Each field is printed as "name: value" on its own line, in declaration order rather than
      // tag order; the output is for reading and is never parsed back.
      string buff = "{\n";
        buff += "version:"+" "+version;
      buff += "\n";
        buff += "console_on:"+" "+console_on;
      buff += "\n";
        buff += "daily_ip_start_hour:"+" "+daily_ip_start_hour;
      buff += "\n";
        buff += "eula_url:"+" "+eula_url;
      buff += "\n";
        buff += "url_app_store:"+" "+url_app_store;
      buff += "\n";
        buff += "url_google_store:"+" "+url_google_store;
      buff += "\n";
      if (countries != null)
      {
        buff += "countries:[\n";
         // A null list prints nothing at all, not even its label, while an empty list prints an
         // empty "countries:[" and "]" pair, so the two cases stay distinguishable in logs.
         foreach(FactionLocation it in countries)
         {
           // Each element is printed with ToString and would throw on a null entry in the list;
           // the list itself is checked above but its items are not.
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
        buff += "sync_inventory_on:"+" "+sync_inventory_on;
      buff += "\n";
        buff += "soldera_analytics_off:"+" "+soldera_analytics_off;
      buff += "\n";
        buff += "soldera_analytics_min_delay_seconds_between_calls:"+" "+soldera_analytics_min_delay_seconds_between_calls;
      buff += "\n";
        buff += "soldera_analytics_max_delay_seconds_between_calls:"+" "+soldera_analytics_max_delay_seconds_between_calls;
      buff += "\n";
        buff += "soldera_analytics_delay_seconds_retry_when_error:"+" "+soldera_analytics_delay_seconds_retry_when_error;
      buff += "\n";
        buff += "soldera_analytics_max_cached_events_count:"+" "+soldera_analytics_max_cached_events_count;
      buff += "\n";
        buff += "rta_victory_min_first_time:"+" "+rta_victory_min_first_time;
      buff += "\n";
        buff += "rta_victory_min_on_later:"+" "+rta_victory_min_on_later;
      buff += "\n";
      if (rta_text_keys != null)
      {
        buff += "rta_text_keys:[\n";
         foreach(string it in rta_text_keys)
         {
           // A null string inside rta_text_keys makes this call throw, since ToString is invoked
           // directly on the element rather than through concatenation.
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
        buff += "rta_basic_text_key:"+" "+rta_basic_text_key;
      buff += "\n";
        buff += "leaderboard_id_gc:"+" "+leaderboard_id_gc;
      buff += "\n";
        buff += "leaderboard_id_gpgs:"+" "+leaderboard_id_gpgs;
      buff += "\n";
        buff += "tiles_version:"+" "+tiles_version;
      buff += "\n";
        buff += "tiles_main_server:"+" "+tiles_main_server;
      buff += "\n";
        buff += "tiles_generator_server:"+" "+tiles_generator_server;
      buff += "\n";
        buff += "calls_signing_on:"+" "+calls_signing_on;
      buff += "\n";
        buff += "calls_url:"+" "+calls_url;
      buff += "\n";
        // Concatenation turns a null nested message into an empty value, so "fps_settings: " with
        // nothing after it means the field was absent, not empty.
        buff += "fps_settings:"+" "+fps_settings;
      buff += "\n";
        buff += "players_on_map_settings:"+" "+players_on_map_settings;
      buff += "\n";
        buff += "iap_receipt_validation_retry_delay:"+" "+iap_receipt_validation_retry_delay;
      buff += "\n";
        buff += "events_web_view_url:"+" "+events_web_view_url;
      buff += "\n";
        buff += "events_delay_seconds_between_calls:"+" "+events_delay_seconds_between_calls;
      buff += "\n";
        buff += "events_delay_seconds_between_calls_when_error:"+" "+events_delay_seconds_between_calls_when_error;
      buff += "\n";
        buff += "local_chat_banishment_duration_hours:"+" "+local_chat_banishment_duration_hours;
      buff += "\n";
        buff += "dont_show_event_button_without_events:"+" "+dont_show_event_button_without_events;
      buff += "\n";
        buff += "crittercism_app_id_prod_ios:"+" "+crittercism_app_id_prod_ios;
      buff += "\n";
        buff += "crittercism_app_id_prod_andr:"+" "+crittercism_app_id_prod_andr;
      buff += "\n";
        buff += "forced_min_territories_to_access_leaderboard_on_sector:"+" "+forced_min_territories_to_access_leaderboard_on_sector;
      buff += "\n";
        buff += "local_chat_max_normal_messages_count:"+" "+local_chat_max_normal_messages_count;
      buff += "\n";
        buff += "do_not_use_low_rating_gc:"+" "+do_not_use_low_rating_gc;
      buff += "\n";
        buff += "do_not_use_low_rating_gpgs:"+" "+do_not_use_low_rating_gpgs;
      buff += "\n";
        buff += "range_low_rating_gc:"+" "+range_low_rating_gc;
      buff += "\n";
        buff += "range_low_rating_gpgs:"+" "+range_low_rating_gpgs;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// The double pair q_double and r_double sits alongside the integer pair q and r; both are
   /// optional, so any of the four can arrive as 0.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class GeoCoord {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="longitude")]
     public double longitude;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="latitude")]
     public double latitude;

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="q_double")]
     public double q_double;

      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name="r_double")]
     public double r_double;

      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name="q")]
     public int q;

      [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name="r")]
     public int r;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        // Doubles are formatted with the current culture, so the decimal separator in this text
        // can be a comma on some devices.
        buff += "longitude:"+" "+longitude;
      buff += "\n";
        buff += "latitude:"+" "+latitude;
      buff += "\n";
        buff += "q_double:"+" "+q_double;
      buff += "\n";
        buff += "r_double:"+" "+r_double;
      buff += "\n";
        buff += "q:"+" "+q;
      buff += "\n";
        buff += "r:"+" "+r;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// desc is required, so a Grade without a description fails to deserialize, while subdivisions
   /// may be missing and then stays null.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class Grade {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="desc")]
     public Description desc;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="subdivisions")]
     public global::System.Collections.Generic.List<GradeSubdivision> subdivisions;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        // A nested Description is printed through its own ToString, which is not shown here; null
        // prints as empty.
        buff += "desc:"+" "+desc;
      buff += "\n";
      if (subdivisions != null)
      {
        buff += "subdivisions:[\n";
         foreach(GradeSubdivision it in subdivisions)
         {
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
      buff += "}\n";
      return buff;
     }
   

   }

   [global::ProtoBuf.ProtoContractAttribute()]
   public  class GradeDb {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="grades")]
     public global::System.Collections.Generic.List<Grade> grades;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
      if (grades != null)
      {
        buff += "grades:[\n";
         foreach(Grade it in grades)
         {
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// The three fields are all required, so every tier must carry a description, a territory
   /// threshold and a bonus, even when either number is 0.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class GradeSubdivision {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="desc")]
     public Description desc;

     /// <summary>
     /// le min de territoires détenus pour acceder à cet échelon
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="min_territories_count")]
     public int min_territories_count;

     /// <summary>
     /// le cumul des points de victoire exprimé en soft currency pour cet échelon
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="daily_bonus_sc")]
     public int daily_bonus_sc;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "desc:"+" "+desc;
      buff += "\n";
        buff += "min_territories_count:"+" "+min_territories_count;
      buff += "\n";
        buff += "daily_bonus_sc:"+" "+daily_bonus_sc;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// Both coordinates are required, so the point (0,0) is still written and read explicitly rather
   /// than dropped as a default.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class GridCoord {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="x")]
     public int x;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="y")]
     public int y;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "x:"+" "+x;
      buff += "\n";
        buff += "y:"+" "+y;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// Both fields are required; a false val is still sent, so a missing entry and an explicit false
   /// mean different things on the wire.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class HasSeenData {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="id")]
     public string id;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="val")]
     public bool val;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "id:"+" "+id;
      buff += "\n";
        buff += "val:"+" "+val;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   [global::ProtoBuf.ProtoContractAttribute()]
   public  class HqDb {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="vehicles")]
     public global::System.Collections.Generic.List<Vehicle> vehicles;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="categs")]
     public global::System.Collections.Generic.List<VehicleCateg> categs;

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="version")]
     public int version;

      /// <summary>
      /// Required double, so a coefficient of 0.0 is always sent and never confused with an absent
      /// value.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name="upgrade_refund_coeff")]
     public double upgrade_refund_coeff;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
      if (vehicles != null)
      {
        buff += "vehicles:[\n";
         foreach(Vehicle it in vehicles)
         {
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
      if (categs != null)
      {
        buff += "categs:[\n";
         foreach(VehicleCateg it in categs)
         {
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
        buff += "version:"+" "+version;
      buff += "\n";
        buff += "upgrade_refund_coeff:"+" "+upgrade_refund_coeff;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// Every field up to status is required, so the fields that stay empty on iOS, price and
   /// description, must still be set, for example to an empty string, or serialization fails.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class IapReceipt {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="sku")]
     public string sku;

     /// <summary>
     /// attention en cas de ios, ya pas de prix
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="price")]
     public string price;

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="title")]
     public string title;

     /// <summary>
     /// attention en cas de ios, ya pas de desc
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name="description")]
     public string description;

      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name="order_id")]
     public string order_id;

      [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = true, Name="signature")]
     public string signature;

      [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = true, Name="token")]
     public string token;

      [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name="earnings")]
     public Wallet earnings;

      /// <summary>
      /// status is an enum; protobuf-net rejects an incoming number that IapStatus does not define.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = true, Name="status")]
     public IapStatus status;

      [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name="currency_code")]
     public string currency_code;

      [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name="payload")]
     public string payload;

      [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name="data")]
     public string data;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "sku:"+" "+sku;
      buff += "\n";
        buff += "price:"+" "+price;
      buff += "\n";
        buff += "title:"+" "+title;
      buff += "\n";
        buff += "description:"+" "+description;
      buff += "\n";
        buff += "order_id:"+" "+order_id;
      buff += "\n";
        // signature and token are written into the readable text as they are, so anything logged
        // from ToString carries them too.
        buff += "signature:"+" "+signature;
      buff += "\n";
        buff += "token:"+" "+token;
      buff += "\n";
        buff += "earnings:"+" "+earnings;
      buff += "\n";
        buff += "status:"+" "+status;
      buff += "\n";
        buff += "currency_code:"+" "+currency_code;
      buff += "\n";
        buff += "payload:"+" "+payload;
      buff += "\n";
        buff += "data:"+" "+data;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   [global::ProtoBuf.ProtoContractAttribute()]
   public  class IapShopReceipt {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="receipt")]
     public IapReceipt receipt;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="product")]
     public ShopProduct product;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "receipt:"+" "+receipt;
      buff += "\n";
        buff += "product:"+" "+product;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// pas de call de service pour les injections
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class Inject {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="install_id")]
     public string install_id;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="app_version")]
     public string app_version;

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = true, Name="device_model")]
     public string device_model;

      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name="lang")]
     public string lang;

      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = true, Name="platform")]
     public Platform platform;

      [global::ProtoBuf.ProtoMemberAttribute(6, IsRequired = false, Name="country")]
     public string country;

      [global::ProtoBuf.ProtoMemberAttribute(7, IsRequired = false, Name="signature")]
     public string signature;

      [global::ProtoBuf.ProtoMemberAttribute(8, IsRequired = true, Name="build_number")]
     public int build_number;

      [global::ProtoBuf.ProtoMemberAttribute(9, IsRequired = false, Name="geoloc")]
     public GeoCoord geoloc;

      /// <summary>
      /// Left at 0 when absent; the unit of the value is not fixed by this class.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(10, IsRequired = false, Name="timestamp")]
     public long timestamp;

      [global::ProtoBuf.ProtoMemberAttribute(11, IsRequired = false, Name="has_enabled_notifs")]
     public bool has_enabled_notifs;

      [global::ProtoBuf.ProtoMemberAttribute(12, IsRequired = false, Name="device_token")]
     public string device_token;

      [global::ProtoBuf.ProtoMemberAttribute(13, IsRequired = false, Name="show_me_to_others_players")]
     public bool show_me_to_others_players;

      [global::ProtoBuf.ProtoMemberAttribute(14, IsRequired = false, Name="os_version")]
     public string os_version;

      [global::ProtoBuf.ProtoMemberAttribute(15, IsRequired = false, Name="bundle_id")]
     public string bundle_id;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "install_id:"+" "+install_id;
      buff += "\n";
        buff += "app_version:"+" "+app_version;
      buff += "\n";
        buff += "device_model:"+" "+device_model;
      buff += "\n";
        buff += "lang:"+" "+lang;
      buff += "\n";
        buff += "platform:"+" "+platform;
      buff += "\n";
        buff += "country:"+" "+country;
      buff += "\n";
        buff += "signature:"+" "+signature;
      buff += "\n";
        buff += "build_number:"+" "+build_number;
      buff += "\n";
        buff += "geoloc:"+" "+geoloc;
      buff += "\n";
        buff += "timestamp:"+" "+timestamp;
      buff += "\n";
        buff += "has_enabled_notifs:"+" "+has_enabled_notifs;
      buff += "\n";
        buff += "device_token:"+" "+device_token;
      buff += "\n";
        buff += "show_me_to_others_players:"+" "+show_me_to_others_players;
      buff += "\n";
        buff += "os_version:"+" "+os_version;
      buff += "\n";
        buff += "bundle_id:"+" "+bundle_id;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// Pairs one call's query with its response; both are required, so a call with no response
   /// cannot be wrapped.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class KinesisCallWrapper {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="callQuery")]
     public CallQuery callQuery;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="callResponse")]
     public CallResponse callResponse;

     /// <summary>
     /// posé par le serveur avant de poster sur kinesis
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="callTimestamp")]
     public long callTimestamp;

      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = false, Name="env")]
     public string env;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "callQuery:"+" "+callQuery;
      buff += "\n";
        buff += "callResponse:"+" "+callResponse;
      buff += "\n";
        buff += "callTimestamp:"+" "+callTimestamp;
      buff += "\n";
        buff += "env:"+" "+env;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   [global::ProtoBuf.ProtoContractAttribute()]
   public  class LabelValue {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="key")]
     public string key;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="value")]
     public string value;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "key:"+" "+key;
      buff += "\n";
        buff += "value:"+" "+value;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// user_rank and user_id are required; the two user lists are optional and stay null when
   /// absent, and are then left out of ToString.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class Leaderboard {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="user_rank")]
     public int user_rank;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="top_users")]
     public global::System.Collections.Generic.List<UserInfo> top_users;

      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="neighbor_users")]
     public global::System.Collections.Generic.List<UserInfo> neighbor_users;

      [global::ProtoBuf.ProtoMemberAttribute(4, IsRequired = true, Name="user_id")]
     public string user_id;

      /// <summary>
      /// Optional int, so a user holding no territories and a message without this field both read
      /// as 0.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(5, IsRequired = false, Name="user_territories_count")]
     public int user_territories_count;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "user_rank:"+" "+user_rank;
      buff += "\n";
      if (top_users != null)
      {
        buff += "top_users:[\n";
         foreach(UserInfo it in top_users)
         {
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
      if (neighbor_users != null)
      {
        buff += "neighbor_users:[\n";
         foreach(UserInfo it in neighbor_users)
         {
           buff += " "+it.ToString();
            buff += "\n";
         }
        buff += "]\n";
      }
        buff += "user_id:"+" "+user_id;
      buff += "\n";
        buff += "user_territories_count:"+" "+user_territories_count;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   [global::ProtoBuf.ProtoContractAttribute()]
   public  class LeaderboardDb {
 
      /// <summary>
      /// The grade table is required, so a leaderboard document always carries its tiers, even when
      /// the grades list inside is empty.
      /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="version")]
     public int version;

     /// <summary>
     /// [AYDA-470]
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="grade")]
     public GradeDb grade;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "version:"+" "+version;
      buff += "\n";
        buff += "grade:"+" "+grade;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// Both parts are required; index 0 is a real value that is still sent on the wire.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class LevelConstraint {
 
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = true, Name="type")]
     public LevelType type;

      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = true, Name="index")]
     public int index;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        buff += "type:"+" "+type;
      buff += "\n";
        buff += "index:"+" "+index;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }

   /// <summary>
   /// All three fields are optional, so an entry with no price reads as a null Wallet and an unset
   /// time_sec as 0 seconds.
   /// </summary>
   [global::ProtoBuf.ProtoContractAttribute()]
   public  class LevelPrice {
 
     /// <summary>
     /// indexe le level upgrade à travers un type level et un index, optionnel sur l'upgrade de HQ
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(1, IsRequired = false, Name="lvl_constraint")]
     public LevelConstraint lvl_constraint;

     /// <summary>
     /// prix pour up à ce niveau
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(2, IsRequired = false, Name="price")]
     public Wallet price;

     /// <summary>
     /// temps en secondes requis pour effectuer cet up de niveau
     /// </summary>
      [global::ProtoBuf.ProtoMemberAttribute(3, IsRequired = false, Name="time_sec")]
     public int time_sec;

   
     /// <summary>
     /// Returns the string representation of this entity.
     /// </summary>
     public  override string ToString()
     {
      string buff = "{\n";
        // An absent constraint prints as an empty value, which is allowed for HQ upgrades per the
        // field comment.
        buff += "lvl_constraint:"+" "+lvl_constraint;
      buff += "\n";
        buff += "price:"+" "+price;
      buff += "\n";
        buff += "time_sec:"+" "+time_sec;
      buff += "\n";
      buff += "}\n";
      return buff;
     }
   

   }
  
}
