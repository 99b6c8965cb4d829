# Stand-in for the Fly local back-test SDK: its utility module (sign-in). The client reaches the
# module and its functions through protected names (the text of each protected string's number).
import flysdk_core as core


def authenticate(user_id, password, op_station, account_type):
    if not user_id or not password:
        return core.reply(1, "user id and password are required")
    return core.reply(operator_name=user_id, username=user_id)


globals()["3054"] = authenticate
