/*
 * Static table of localizable text used by the game's UI code. Each field wraps a lookup key,
 * either a numeric string or an uppercase symbolic key, and the text is resolved when Localize is
 * called on it. RegisterVM, ActiveRoomsVM and others read these fields, either calling Localize
 * for a string or passing the LocalizableString directly to a message prompt. Fields are created
 * once during static initialization and never reassigned.
 */
using Framework.Common.Text;

namespace Game.Languages
{
    /// <summary>
    /// The field name only identifies the entry; the string passed to each constructor is what
    /// lookup uses.
    /// </summary>
    public static class Words
    {
        /// <summary>
        /// Camel-case fields map to numeric keys, while uppercase fields use their own name as the
        /// key. For example, usernameAlreadyUsed wraps "303" and is localized by RegisterVM when
        /// the server answers with error_code username_already_used.
        /// </summary>
        public static readonly LocalizableString
            amount = new LocalizableString("412"),
            andHit = new LocalizableString("260"),
            army = new LocalizableString("165"),
            areYouSureDeleteArmy = new LocalizableString("46"),
            areYouSureDeleteModel = new LocalizableString("45"),
            all = new LocalizableString("415"),
            congratsPro = new LocalizableString("431"),
            exit = new LocalizableString("8"),
            emailAlreadyUsed = new LocalizableString("304"),
            error = new LocalizableString("399"),
            fillAllRegistrationFields = new LocalizableString("357"),
            gaveFullPermissionsToPlay = new LocalizableString("112"),
            joined = new LocalizableString("12"),
            left = new LocalizableString("11"),
            length = new LocalizableString("31"),
            loadSlot = new LocalizableString("428"),
            mustRegister = new LocalizableString("430"),
            mapsSlotsFilled = new LocalizableString("432"),
            name = new LocalizableString("26"),
            pleaseAddModelPieces = new LocalizableString("384"),
            pleaseEnterAName = new LocalizableString("383"),
            playField = new LocalizableString("101"),
            register = new LocalizableString("305"),
            randomDirectionIs = new LocalizableString("259"),
            rolled = new LocalizableString("10"),
            saveOnSlot = new LocalizableString("427"),
            sureMapDelete = new LocalizableString("279"),
            sureResetMap = new LocalizableString("450"),
            unexpectedServerError = new LocalizableString("369"),
            usernameAlreadyUsed = new LocalizableString("303"),
            usernameAndPassWrong = new LocalizableString("47"),
            useProperEmail = new LocalizableString("387"),
            wouldYouLikeToExit = new LocalizableString("444"),
            warnRemoveSelectedPieces = new LocalizableString("379"),
            width = new LocalizableString("32"),
            GRANT_PERMISSION = new LocalizableString("GRANT_PERMISSION"),
            INVITE = new LocalizableString("INVITE"),
            MODELS_NOT_SYNC = new LocalizableString("MODELS_NOT_SYNC"),
            MOVE = new LocalizableString("MOVE"),
            MULTIPLAYER_ERROR_AUTH = new LocalizableString("MULTIPLAYER_ERROR_AUTH"),
            MULTIPLAYER_ERROR_JOIN = new LocalizableString("MULTIPLAYER_ERROR_JOIN"),
            ROTATION = new LocalizableString("ROTATION"),
            SURE_DELETE_MATCH = new LocalizableString("SURE_DELETE_MATCH"),
            UNDO = new LocalizableString("UNDO"),
            ARE_YOU_SURE_CLONE_ARMY = new LocalizableString("ARE_YOU_SURE_CLONE_ARMY"),
            SUCCESS = new LocalizableString("SUCCESS"),
            REGISTRATION_SUCCESS = new LocalizableString("REGISTRATION_SUCCESS"),
            CLONED = new LocalizableString("CLONED"),
            SUCCESS_CLONE = new LocalizableString("SUCCESS_CLONE"),
            TOO_MANY_ARMIES = new LocalizableString("TOO_MANY_ARMIES"),
            TOO_MANY_MODELS = new LocalizableString("TOO_MANY_MODELS")
            ;



    }
}
