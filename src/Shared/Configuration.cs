/*
 * Builds every server URL the app calls by string concatenation. Each URL is the server address
 * from AppManager's settings, then a service prefix (/services, /services/mobile, /services/v2 or
 * /services/v3), then a resource path and any ids or query values. The address is read on every
 * call, so a change to settings.serverIP takes effect for the next URL built. Private methods
 * return fixed fragments and public methods combine them. Nothing adds or removes slashes, so
 * serverIP must include the scheme and host with no trailing slash, and appended values go in
 * without encoding.
 */
namespace Shared{
    public static class Configuration{

        //The server' ip
        private static string getServerURL 
        {
            // This is a property despite its name, and it reads AppManager.instance.settings on
            // each access. If serverIP is null, concatenation treats it as empty, so the result is
            // a bare path such as "/services/order".
            get {
                return AppManager.instance.settings.serverIP;
            }
        }

        //The endpoint to all the services
        private static string getServicesEndPoint(){
            return "/services";
        }

        private static string getMobileServicesEndPoint(){
            return "/services/mobile";
        }

        private static string getV2ServicesEndPoint(){
            return "/services/v2";
        }

        private static string getV3ServicesEndPoint() {
            return "/services/v3";
        }

        private static string getScanCartEndPoint() {
            return "/order/scan/cart";
        }

        private static string getScanCustomerEndPoint() {
            return "/scan/customer/lite";
        }

        private static string getAddItemToOrderEndPoint() {
            return "/order/scan/item";
        }

        private static string getCartEndPoint() {
            return "/cart";
        }

        private static string getDeleteLastExistingItemEndPoint() {
            return "/delete/lastsample/item/";
        }

        private static string getDeleteLastItemEndPoint()
        {
            return "/delete/lastsample/item";
        }

        /**
         * Returns the full mobile-services URL
         */
        private static string getFullServerMobileServicesURL(){
            return getServerURL+getMobileServicesEndPoint();
        }

        /**
         * Returns the full services URL
         */
        private static string getFullServerServicesURL(){
            return getServerURL+getServicesEndPoint();
        }

        private static string getFullServerV2ServicesURL() {
            return getServerURL + getV2ServicesEndPoint();
        }

        /// <summary>
        /// The sync, scan-item, scan-cart, delete-item, checkout and customer sign-in URLs below
        /// all use this v3 prefix.
        /// </summary>
        private static string getFullServerV3ServicesURL() {
            return getServerURL + getV3ServicesEndPoint();
        }

        public static string getSyncOrderFullUrl()
        {
            return getFullServerV3ServicesURL() + "/order/sync";
        }

        public static string getAddItemToOrderFullURL() {
            return getFullServerV3ServicesURL() + getAddItemToOrderEndPoint();
        }

        /// <summary>
        /// Same path as getAddItemToOrderFullURL with "/admin" appended: S +
        /// "/services/v3/order/scan/item/admin".
        /// </summary>
        public static string getAddItemToOrderFullURLAdmin() {
            return getFullServerV3ServicesURL() + getAddItemToOrderEndPoint() + "/admin";
        }

        /// <summary>
        /// Example: orderId 42 gives S + "/services/order/42", and the Lite variant adds "/lite".
        /// </summary>
        public static string  getOrderFullURL(long orderId) {
            return getFullServerServicesURL() + getOrderEndPoint() + "/" + orderId;
        }

        public static string getOrderFullURLLite(long orderId)
        {
            return getFullServerServicesURL() + getOrderEndPoint() + "/" + orderId + "/lite";
        }

        private static string getOrderEndPoint(){
            return "/order";
        }

        private static string getBoxWeightEndPoint(){
            return "/box/getweight";
        }

        private static string getBoxImageEndPoint(){
            return "/box/getimage";
        }

        private static string getBoxResetEndPoint(){
            return "/box/reset";
        }

        private static string getBoxRebootEndPoint(){
            return "/box/reboot";
        }

        private static string getAddCartEndPoint(){
            return "/cart/add";
        }

        private static string getSignInEndPoint() {
            return "/customer/signin";
        }
        
        private static string getSamplerSignInEndPoint() {
            return "/sampler/signin";
        }

        private static string getCheckoutEndPoint() {
            return "/order/checkout";
        }

        /// <summary>
        /// Unlike most URLs here, no service prefix is added: S + "/static/images/items/" +
        /// imageUrl.
        /// </summary>
        public static string getImagesEndPoint(string imageUrl){
            return getServerURL + "/static/images/items/" + imageUrl;
        }

        private static string getReleaseOrderEndPoint() {
            return "/releaseorder/";
        }

        private static string getItemForSampleEndPoint(){
            return "/itemforsamples";
        }

        /**
         * Returns the full items for sample URL
         */
        public static string getItemForSampleFullURL(){
            // Built from the pieces directly, so it equals getFullServerV2ServicesURL() +
            // "/itemforsamples".
            return getServerURL+getV2ServicesEndPoint() + getItemForSampleEndPoint();
        }

        /**
         * Returns the full weight URL
         */
        public static string getWeightFromBoxFullURL(){
            // The box URLs for weight, image, reset and reboot all sit under S + "/services/box/".
            return getServerURL+getServicesEndPoint()+getBoxWeightEndPoint();
        }

        /**
         * Returns the full reboot URL
         */
        public static string getRebootWaveFullUrl()
        {
            return getServerURL + getServicesEndPoint() + getBoxRebootEndPoint();
        }

        /**
         * Returns the full image URL
         */
        public static string getImageFromBoxFullURL(){
            return getServerURL+getServicesEndPoint()+getBoxImageEndPoint();
        }

        public static string getWaverData() {
            return getFullServerServicesURL() + "/box/data";
        }

        /**
         * Returns the full reset URL
         */
        public static string getResetBoxFullURL(){
            return getServerURL+getServicesEndPoint()+getBoxResetEndPoint();
        }

        public static string getAddCartFullURL(){
            return getServerURL+getServicesEndPoint()+getAddCartEndPoint();
        }

        /**
         * Returns the full delte item endpoint
         */
        public static string deleteLineFullURL() {
            return getFullServerV3ServicesURL() + "/order/delete/item";
        }

        public static string getSamplerSignInFullURL() {
            return getServerURL+getServicesEndPoint()+getSamplerSignInEndPoint();
        }

        /// <summary>
        /// Gives the v2 sign-in URL, S + "/services/v2/customer/signin". getCustomerSignInFullUrl
        /// below gives the same path under v3.
        /// </summary>
        public static string getAppUserSignInFullURL(AppUser customer){
            return getFullServerV2ServicesURL() + getSignInEndPoint();
        }

        public static string getCustomerSignInFullUrl() {
            return getFullServerV3ServicesURL() + getSignInEndPoint();
        }

        /// <summary>
        /// imageUrl is appended directly to the server address, so it must begin with "/" to form a
        /// valid path.
        /// </summary>
        public static string getFullImageUrl(string imageUrl){
            return getServerURL + imageUrl;
        }

        public static string checkoutFullURL(){
            return getFullServerV3ServicesURL()+getCheckoutEndPoint();
        }

        public static string getReleaseOrderFullURL() {
            return getFullServerMobileServicesURL() + getReleaseOrderEndPoint();
        }

        /// <summary>
        /// The endpoint ends in a slash, so itemIdentifier becomes a path segment. Identifier 123
        /// gives S + "/services/v2/sample/item/123". getAddSampleFullURL gives the same path
        /// without the slash or an identifier.
        /// </summary>
        public static string getAddSampleExistingItemFullURL(string itemIdentifier){
            return getFullServerV2ServicesURL() + getAddSampleExistingItemEndPoint() + itemIdentifier;
        }

        public static string getAddSampleFullURL() {
            return getFullServerV2ServicesURL() + getAddSampleEndPoint();
        }

        /// <summary>
        /// Same pattern: the identifier follows "/delete/lastsample/item/". getDeleteLastItem below
        /// uses that path with no identifier and no trailing slash.
        /// </summary>
        public static string getDeleteLastExistingItem(string itemIdentifier) {
            return getFullServerV2ServicesURL() + getDeleteLastExistingItemEndPoint() + itemIdentifier;
        }
        public static string getDeleteLastItem()
        {
            return getFullServerV2ServicesURL() + getDeleteLastItemEndPoint();
        }

        private static string getAddSampleEndPoint() {
            return "/sample/item";
        }

        private static string getAddSampleExistingItemEndPoint() {
            return "/sample/item/";
        }

        /// <summary>
        /// The barcode goes into the query string as is, so it must already be URL-safe. Barcode
        /// 123 gives S + "/services/cart?barcode=123".
        /// </summary>
        public static string getCartFullURL(string barcode){
            return getFullServerServicesURL() + getCartEndPoint() + "?barcode="+barcode;
        }

        public static string getScanCartFullURL(){
            return getFullServerV3ServicesURL() + getScanCartEndPoint();
        }
    
        /**
         * Scans customer locally (on mobile store)
         */ 
        public static string getScanCustomerFullURL(){
            return getFullServerV2ServicesURL() + getScanCustomerEndPoint();  
        }

        /**
         * Pushes an order to the store
         */
        public static string getPushOrderToStoreFullURL() {
            return getFullServerV2ServicesURL() + "/order/push";
        }
    
        /**
         * Returns actives orders for this particular store
         */
        public static string getActiveOrdersForStore() {
            return getFullServerServicesURL() + "/orders/activeforstore/lite";
        }

        /**
         * T387 - Support Customer flow on Admin
         * Hijacks the given order for the given user
         */
        public static string getHijackOrderFullURL(long userId, long orderId) {
            // Both ids become query parameters: userId 7 and orderId 42 give S +
            // "/services/v2/admin/hijack?userId=7&orderId=42".
            return getFullServerV2ServicesURL() + "/admin/hijack?userId=" + userId + "&orderId=" + orderId;
        }

        /**
         * T387 - supports Customer flow on Admin
         */
        public static string getAdminAuthFullURL(string uuid) {
            // The uuid becomes the last path segment.
            // BaseViewModel.UrlExceptionContainsGeneralServices matches failed URLs containing
            // "admin/auth", "releaseorder" or "order/push", so these paths must keep those
            // substrings for that handling to apply.
            return getFullServerV2ServicesURL() + "/admin/auth/" + uuid;
        }

        public static string getAllStoresFullURL() {
            return getFullServerV2ServicesURL() + "/store/activity/user";
        }

         public static string getNumberOfBoxesInStore() {
            return getFullServerServicesURL() + "/stores/waves/count";
         }

        /**
         * Get box data by store id
         */
        public static string getBoxListByStoreFullURL() {
            return getFullServerServicesURL() + "/box/getbystoreid";
        }

        /**
         * T85 - Secondary Sample/Intervention Flow
         */
        public static string getUnApprovedInterventionsFullURL() {
            return getFullServerServicesURL() + "/admin/unapproved";
        }

        /**
         * (T297) Shopping eXperience
         */
        public static string getApproveInterventionFullURL() {
            return getFullServerV2ServicesURL() + "/administration/intervention/approve";
        }

        /**
         * (T297) Shopping eXperience
         */
        public static string getShoppingExperienceRatingFullURL(long orderId) {
            // orderId is a long placed in the query string. BaseViewModel.AddRatingXp sends
            // ratings to this URL for the active order.
            return getFullServerServicesURL() + "/order/rate?orderId=" + orderId;
        }

        /**
         * Gets the historical paid transactions.
         */
        public static string getHistoricalPaidTransactionsFullURL() {
            return getFullServerServicesURL() + "/order/historical/paid";
        }

          /**
           * T364 - Invoice Pdf/Image
           *
           * Gets the Invoice in a Pdf Form.
           */
        public static string getInvoiceFullURL(string orderId) {
            // Here orderId is a string and is appended without encoding. The image variant below
            // differs only in the "/invoiceImg" path.
            return getFullServerServicesURL() + "/invoice?orderId=" +orderId;
        }

        /**
         * T364 - Invoice Pdf/Image
         *
         * Gets the Invoice in a Image Form.
         */
        public static string getInvoiceImageFullURL(string orderId) {
            return getFullServerServicesURL() + "/invoiceImg?orderId=" + orderId;
        }

        /**
         * T395 - Secured Steps of Payment through Isracard
         *
         * Gets the Encrypted Token to be passed on in order to authenticate in the Isracard's Frame.
         */
        public static string getUserPayment3DSecureTokenFullUrl() {
            return getFullServerServicesURL() + "/mobile/userSecureToken";
        }

        /**
         * T395 - Secured Steps of Payment through Isracard
         *
         * Sends The Encrypted response.
         */
        public static string saveUserPaymentTokenFullUrl() {
            return getFullServerServicesURL() + "/maintenance/save/token";
        }

        /**
         * Pays The order.
         */
        public static string getPayOrderFullUrl() {
            return getFullServerServicesURL() + "/order/pay";
        }

        /// <summary>
        /// Despite its name, this returns a full URL: S + "/services/basketcalculation".
        /// </summary>
        public static string getBasketCalculationEndPoint() {
            return getFullServerServicesURL() + "/basketcalculation";
        }

        /**
         * Returns List of bag packs that offered on the admin
         */
        public static string getBagsFullUrl() {
            return getFullServerServicesURL() + "/maintenance/find/packs";
        }

        /// <summary>
        /// This is also a full URL despite the name: S + "/services/v2/order/post".
        /// </summary>
        public static string getPostOrderToCashierEndPoint() {
            return getFullServerV2ServicesURL() + "/order/post";
        }

        public static string getUnapprovedInterventionResultsForOrder()
        {
            return getFullServerServicesURL() + "/admin/unapproved/order";
        }

        /**
         * Pdf invoice for metro for an order
         */
        public static string getMetroInvoiceForOrder(string orderId) {
            return getFullServerServicesURL() + "/metro/invoice?orderId=" + orderId;
        }

        /**
         * Image invoice for metro for an order
         */
        public static string getMetroInvoiceImageForOrder(string orderId) {
            return getFullServerServicesURL() + "/metro/invoiceImg?orderId=" + orderId;
        }

        public static string getOrderLookupFullUrl() {
            return getFullServerServicesURL() + "/order/lookup";
        }

        public static string getOrderHeaderFullUrl()
        {
            return getFullServerServicesURL() + "/order/header";
        }

        /// <summary>
        /// Returns the full URL S + "/services/configbycategory" and takes no category argument.
        /// </summary>
        public static string getConfigByCategory()
        {
            return getFullServerServicesURL() + "/configbycategory";
        }

        /// <summary>
        /// A full URL as well: S + "/services/wave/scan".
        /// </summary>
        public static string getScanWaveEndpoint() {
            return getFullServerServicesURL() + "/wave/scan";
        }

        public static string getOrderValidateEndpoint()
        {
            return getFullServerServicesURL() + "/order/validate";
        }

        public static string getOrderRecoveryFullURL() {
            return getFullServerV2ServicesURL() + "/order/recovery";
        }
    }
}
