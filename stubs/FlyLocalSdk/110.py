# Stand-in for the Fly local back-test SDK: its settings module. The client reaches the module
# and its functions through protected names (the text of each protected string's number).
import flysdk_core as core


def query_config(section, key, config_type="general"):
    value = core.get_config(section, key, config_type)
    if value is None:
        return core.reply(1, "no such setting")
    return core.reply(**{"2870": value})


def modify_config(section, key, value, config_type="general"):
    core.set_config(section, key, value, config_type)
    return core.reply()


globals()["2830"] = query_config
globals()["2888"] = modify_config
